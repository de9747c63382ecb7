using UnityEngine;

/// <summary>
/// Moves a sine oscillation along y while easing its speed and range toward the current target
/// pair.
/// </summary>
public class Cycle : MonoBehaviour {
    private float timer;
    
    private float currSpeed = 1.0f;
    // start with a slow, large oscillation for comparison
    private float currRange = 5.0f;
    
    // the "target" speed and range, currSpeed/Range tween to them over time
    private float slowSpeed = 1.0f;
    private float largeRange = 5.0f;
    private float fastSpeed = 7.0f;
    private float smallRange = 1.5f;
    
    // the rate at which to tween between slow/fast speeds and large/small ranges
    private float changeSpeed = 1.5f;  // change between speeds per second
    private float changeRange = 1.0f;  // change between ranges per second
    
    private bool largeAndSlow = true;
    
	// Update is called once per frame
	void Update ()
	{
	    // manually accumulate current time, using current speed to affect our horizontal rate
	    this.timer = (this.timer + Time.deltaTime * this.currSpeed) % (Mathf.PI*2.0f);
	    
	    // position on a sine wave based on how long we've been running with our current speed,
	    // and using our current range.  (alternatively you could use Mathf.Cos())
	    this.transform.position = new Vector3(0.0f, Mathf.Sin(this.timer) * this.currRange, 0.0f);
	    
	    // switch targets?
	    if (largeAndSlow) {
	        currSpeed = Mathf.MoveTowards(currSpeed, slowSpeed, Time.deltaTime * changeSpeed);
	        currRange = Mathf.MoveTowards(currRange, largeRange, Time.deltaTime * changeRange);
	    }
	    else { // SmallAndFast
	        // Going from slow to fast, speed 1→7 at 1.5/s takes 4 s, and range 5→1.5 at 1/s takes
	        // 3.5 s.
	        currSpeed = Mathf.MoveTowards(currSpeed, fastSpeed, Time.deltaTime * changeSpeed);
	        currRange = Mathf.MoveTowards(currRange, smallRange, Time.deltaTime * changeRange);
	    }
	    
	    // toggle "large and slow" on the A key
	    if (Input.GetKeyDown(KeyCode.A)) {
	        largeAndSlow = !largeAndSlow;
	    }
	}
}
