/*
 * Sets eight UI labels to localized strings from Language.Get each time the object is enabled, so
 * the text reflects the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class GestorTx : MonoBehaviour
{

    public Text txconti, porvideo, porcoin, Rateus, YesRate, NoRate, whyRew, uiTry;
    void OnEnable()
    {
        txconti.text = Language.Get("CONTINUE");
        porvideo.text = Language.Get("PORVIDEO");
        porcoin.text = Language.Get("PORCOIN");
        Rateus.text = Language.Get("RATEUS");
        YesRate.text = Language.Get("YESRATE");
        NoRate.text = Language.Get("NORATE");
        whyRew.text = Language.Get("WHYREW");
        uiTry.text = Language.Get("TRYIT");


    }
}
