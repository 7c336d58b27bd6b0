/*
 * Poses a character rig by writing local Euler angles directly onto its shoulder, hip, back, neck
 * and knee transforms, using tuned degree constants. Callers drive it with percentages.
 * setDivePercentage and goToDivePosition blend arms and legs between their out and in angles
 * through getRangeValue, setLoopPercentage bends back, neck and knees, and setRollPercentage bends
 * one knee. currentDivePercentage and currentWingSpan are shared so that goToDivePosition can
 * resume from the last dive value, and resetPosition restores the rest pose.
 */
using UnityEngine;

public class BodyControl : MonoBehaviour {
	
	public float shoulderRightBack 		= 345;
	public float shoulderRightRoll 	 	= 13;
	public float shoulderRightOut  	 	= 35;
	public float shoulderRightIn  	 	= 105;
	
	public float shoulderLeftBack  	 	= 350;
	public float shoulderLeftRoll  	 	= 25;
	public float shoulderLeftOut   	 	= 30;
	public float shoulderLeftIn   	 	= 100;
	
	public float hipRightOut       	 	= 162;
	public float hipRightIn        	 	= 182;
	public float hipRightBack	   	 	= 348;
	public float hipRightRoll      	 	= 182;
	public float hipRightBackCurrent 	= 0;
	
	public float hipLeftOut        	 	= 335;
	public float hipLeftIn     		 	= 355;
	public float hipLeftBack    	 	= 354;
	public float hipLeftRoll 	   	 	= 358;
	
	public float backStart  	   	 	= 357;
	public float backMin  	   	 	 	= -20;
	public float backMax  	   	 	 	= 20;
	public float neckStart		    	= 357;
	public float headStart		    	= 180;
	
	public float kneeRightDefault    	= 355;
	public float kneeLeftDefault     	= 355;
	
	public Transform shoulderRight;
	public Transform shoulderLeft;
	
	public Transform hipRight;
	public Transform hipLeft;
	
	public Transform back;
	
	public Transform kneeRight;
	public Transform kneeLeft;
	
	public Transform neck;
	public Transform head;
	
	public float legNoise					= 6;
	public int frameIndex					= 0;
	public int noiseFrameWait				= 100;
	public float legNoiseRightCurrent		= 0;
	public float legNoiseLeftCurrent		= 0;
	public float currentDivePercentage		= 0;
	public float currentWingSpan			= 0;
	public float previousLoopValue			= 0;

	void Start () {
		// The eased hip value starts at the configured back angle, and setWingSpan then eases it
		// toward legNoiseRightCurrent.
		hipRightBackCurrent = hipRightBack;

		// A roll of 0 puts both knees at their default flex.
		setRollPercentage(0);
	}

	// Update is called once per frame
	void Update () {
	}
	
	public void goToDivePosition(){
		// Zero marks a fresh dive after leaveDivePosition or resetPosition(true), so easing starts
		// from the last setDivePercentage value instead of from 0.
		if(currentWingSpan == 0){
			currentWingSpan = currentDivePercentage;
		}
		// Each call closes deltaTime*10 of the remaining gap. At 60 fps that is about 0.17, so 0.4
		// becomes about 0.5, approaching 1 without reaching it.
		currentWingSpan = Mathf.Lerp(currentWingSpan, 1, Time.deltaTime*10);
		setWingSpan(currentWingSpan);
	}
	
	public void leaveDivePosition(){
		currentWingSpan = 0;
	}
	
	public void setLoopPercentage(float percentage){
		// A single 0 right after a nonzero value leaves the loop pose in place, and only a second
		// consecutive 0 applies the neutral pose.
		if(percentage != 0 || previousLoopValue == 0){
			// Loop			
			if(percentage > 0){
				// The neck tilts only for positive loops and takes the back's current X and Y.
				RotateOnZ(neck, -percentage, back.localEulerAngles.x, back.localEulerAngles.y);
			}
			// For example, 40 gives 357-60=297, while -40 clamps -60 to -30 and gives 387.
			float output 		= backStart-Mathf.Clamp(percentage*1.5f, -30, 170);
			RotateOnZ(back, output, back.localEulerAngles.x, back.localEulerAngles.y);
			
			// Both knees bend by the loop's magnitude, so 40 or -40 gives 355-40=315.
			setKneeFlex(kneeLeft, kneeLeftDefault-Mathf.Abs(percentage*1));
			setKneeFlex(kneeRight, kneeRightDefault-Mathf.Abs(percentage*1));
			
		}
		previousLoopValue = percentage;
	}
	
	public void resetPosition(bool includingWingSpan){
		// Neck and back both take the back's current X and Y, and only their Z returns to the
		// start angle.
		RotateOnZ(neck, neckStart, back.localEulerAngles.x, back.localEulerAngles.y);
		RotateOnZ(back, backStart, back.localEulerAngles.x, back.localEulerAngles.y);
		setKneeFlex(kneeLeft, kneeLeftDefault);
		setKneeFlex(kneeRight, kneeRightDefault);
		if(includingWingSpan){
			currentWingSpan = 0;
		}
	}
	
	public void setDivePercentage(float percentage){
		// This value is stored so goToDivePosition can start easing from it.
		currentDivePercentage = percentage;
		setWingSpan(percentage);
	}
	
	private void setWingSpan(float percentage){
		// A value of 0 gives the smaller angle of each pair and 1 the larger. At 0.5 the right
		// shoulder gets 35+70*0.5=70 and the right hip 172.
		float outputRIGHT_we 	 	= getRangeValue(shoulderRightOut, 	shoulderRightIn, 	percentage);
		float outputLEFT_we	 	 	= getRangeValue(shoulderLeftOut,  	shoulderLeftIn, 	percentage);
		float outputLEFT_legs    	= getRangeValue(hipLeftOut,   	  		hipLeftIn, 			percentage);
		float outputRIGHT_legs    	= getRangeValue(hipRightOut,      		hipRightIn, 		percentage);
		
		hipRightBackCurrent = Mathf.LerpAngle(hipRightBackCurrent,legNoiseRightCurrent, Time.deltaTime);
		
		RotateOnZ(shoulderLeft,  	outputLEFT_we,		 shoulderLeftBack,   	shoulderLeftRoll   	);
		RotateOnZ(shoulderRight, 	outputRIGHT_we,	 	 shoulderRightBack,		shoulderRightRoll 	);
		
		// The right hip's Y is written as 1 minus the blend, so 0 gives -161 with the defaults.
		// Roll goes to X and the back angle goes to Z.
		RotateOnY(hipRight, 		1-outputRIGHT_legs,	 	 hipRightRoll , 	    hipRightBack    	);
		RotateOnY(hipLeft,  		outputLEFT_legs, 	 	 hipLeftRoll, 	    	hipLeftBack      	);
	}
	
	public void setRollPercentage(float percentage){
		// With 50 the left knee goes to 345. With -50 the added negative sends the right knee to
		// 345.
		if(percentage > 0){
			setKneeFlex(kneeRight, kneeRightDefault);
			setKneeFlex(kneeLeft, kneeLeftDefault-(percentage/5));
		} else if(percentage < 0){
			setKneeFlex(kneeRight, kneeRightDefault+(percentage/5));
			setKneeFlex(kneeLeft, kneeLeftDefault);
		} else {
			setKneeFlex(kneeRight, kneeRightDefault);
			setKneeFlex(kneeLeft, kneeLeftDefault);
		}
	}
	
	private void setKneeFlex(Transform knee, float flex){
		// Only Z changes; the knee's current X and Y are kept.
		knee.localEulerAngles = new Vector3(knee.localEulerAngles.x,
										   knee.localEulerAngles.y,
										   flex);
	}
	
	public void setLiftPercentage(float percentage){
	}
	
	private void RotateOnY(Transform toRotate, float rangeValue, float defaultX, float defaultZ ){
		// All three axes are overwritten, so any other rotation on the transform is lost.
		toRotate.localEulerAngles = new Vector3(defaultX, rangeValue, defaultZ);
	}
	
	private void RotateOnZ(Transform toRotate, float rangeValue, float defaultX, float defaultY){
		toRotate.localEulerAngles = new Vector3(defaultX, defaultY, rangeValue);
	}
	
	/// <summary>
	/// Returns the smaller input plus the gap times the percentage, whatever the argument order.
	/// Percentages outside 0 to 1 extrapolate past either end.
	/// </summary>
	private float getRangeValue(float input1, float input2, float percentage){
		float dist = input1-input2;
		if(input1 > input2){
			return input2 + (dist*percentage);
		}
		else{
			dist = input2-input1;
			return input1 + (dist*percentage);
		} 
	}
}
