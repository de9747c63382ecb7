using UnityEngine;

public class RuedaDisp : MonoBehaviour
{
    public string Disparo;
                    
    private Disp360 Su360;
    public GameObject SuDisparo;
    public int bulletCount = 5; // Total number of bullets.
    public float bulletSpeed = 1.0f; // Firing is skipped when this is below 0.01.
    public float arcLengthDegrees = 45.0f; // The total degrees over which the bullets are spread.

    private void Awake()
    {
        Su360 = SuDisparo.GetComponent<Disp360>();
    }

    private void OnEnable()
    {
        Su360 = SuDisparo.GetComponent<Disp360>();
    }

    /// <summary>
    /// Fires bulletCount bullets. For each bullet it rotates this transform, then spawns from it.
    /// </summary>
    public void LanzaRueda()
    {
        // A speed below 0.01 fires nothing at all.
        if (bulletSpeed < 0.01)
        {
            return;
        }

        // With the defaults (45 degrees, 5 bullets), arcStep is 45 / (5 - 1) = 11.25 and arcStart
        // is -22.5, so the bullets spread from -22.5 to 22.5.
        Vector3 newAngles = transform.localEulerAngles;

        // calculate angle step between each bullet in arc
        float arcStep = arcLengthDegrees / (bulletCount - 1);

        // Start from half arc to the left 
        float arcStart = arcLengthDegrees / 2 * -1.0f;

        // At 359 degrees or more the circle is split evenly. For example, 8 bullets gives
        // 45-degree steps, and the start shifts by one step.
        if (arcLengthDegrees > 359)
        {
            arcLengthDegrees = 360;
            arcStep = arcLengthDegrees / bulletCount;
            arcStart += arcStep;
    }

    for (int i = 0; i < bulletCount; i++)
        {
            newAngles.y = arcStart + i * arcStep;
            transform.localEulerAngles = newAngles;
            Su360 = PoolManager.Spawn(SuDisparo, transform.position).GetComponent<Disp360>();
            Su360.Init(transform.forward);
        }
    }
}
