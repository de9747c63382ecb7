/*
 * Applies and stores the settings menu's options: quality level with frame rate, audio mute, and
 * control scheme, each kept in PlayerPrefs. Awake reads every key once, applies it to Unity's
 * global settings and colours the matching icon; the public button handlers then flip one setting
 * at a time and write it back. "Sombras" holding 30 selects low quality at 30 fps; any other
 * value, including an absent key read as 0, selects quality 1 at 60 fps. "Volume" is stored
 * inverted: 1 means muted.
 */
using UnityEngine;
using UnityEngine.UI;


public class AjustesMenu : MonoBehaviour
{
    public Image sound;
    public Image battery;
    int SuCtrl;
    public Text Control;
    int sombras;
    int elvolinv;
    public Text Lang;

    void Awake()
    {
        sombras = PlayerPrefs.GetInt("Sombras");
        if (sombras == 30)
        {
            battery.color = Color.green;
            QualitySettings.SetQualityLevel(0);
            Application.targetFrameRate = 30;
            battery.color = Color.green;
        }
        else
        {
            QualitySettings.SetQualityLevel(1);
            battery.color = Color.red;
            Application.targetFrameRate = 60;
        }
        // Absent key gives 1 - 0 = 1, so sound starts on; a stored 1 gives volume 0.
        elvolinv = 1 - PlayerPrefs.GetInt("Volume");
        AudioListener.volume = elvolinv;
        sound.color = elvolinv == 1 ? Color.white : Color.grey;
        // This runs last, so a stored "Rate" overrides the frame rate chosen from "Sombras" just
        // above. An absent key keeps that choice.
        Application.targetFrameRate = PlayerPrefs.GetInt("Rate", Application.targetFrameRate);

        // An absent key reads as 0, which shows the direct control scheme.
        SuCtrl = PlayerPrefs.GetInt("TipoControl");
        if (SuCtrl == 1)
        {
            Control.text = "Control Relative";
        }
        else
        {
            Control.text = "Control Directly";
        }
        Lang.text = "LANGUAGE";
    }

    void OnEnable()
    {
        Lang.text = "LANGUAGE";
    }

    public void ToGleSound()
    {
        // Only an exact volume of 1 counts as on; any other value takes the else branch and
        // unmutes.
        if (AudioListener.volume == 1)
        {
            sound.color = Color.grey;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("Volume", 1);
        }
        else
        {
            AudioListener.volume = 1;
            sound.color = Color.white;
            PlayerPrefs.SetInt("Volume", 0);
        }
    }

    public void ToGleShadow()
    {
        sombras = PlayerPrefs.GetInt("Sombras");
        // Flips between the two modes. With the key absent (0) the first press stores 60, the mode
        // Awake already applied, so a second press is needed to reach 30 fps.
        if (sombras == 60)
        {
            battery.color = Color.green;
            QualitySettings.SetQualityLevel(0);
            Application.targetFrameRate = 30;
            PlayerPrefs.SetInt("Sombras", 30);
            battery.color = Color.green;
        }
        else
        {
            QualitySettings.SetQualityLevel(1);
            battery.color = Color.red;
            Application.targetFrameRate = 60;
            PlayerPrefs.SetInt("Sombras", 60);
        }
    }

    public void LoadShadow()
    {
        int shadows = PlayerPrefs.GetInt("Sombras");
        // Shadows are off only in the 30 fps low-quality mode, as in Awake.
        if (shadows != 30)
        {
            QualitySettings.shadowDistance = 40;
            // Uses the same battery image as the quality toggle, so this colour replaces the green
            // or red set there.
            battery.color = Color.white;
        }
        else
        {
            battery.color = Color.grey;
            QualitySettings.shadowDistance = 0;
        }
    }

    public void SumaCtrl()
    {
        // Cycles 0 → 1 → 0; any larger value left by an earlier write also wraps to 0 here.
        SuCtrl++;
        if (SuCtrl >= 2)
        {
            SuCtrl = 0;
        }
        PlayerPrefs.SetInt("TipoControl", SuCtrl);
        if (SuCtrl == 1)
        {
            Control.text = "Control Relative";
        }
        else
        {
            Control.text = "Control Directly";
        }
    }
}
