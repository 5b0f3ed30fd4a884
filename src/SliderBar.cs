/*
 * Drives a UISlider that sweeps between 0 and 1 and stores its value as the throw force in the
 * settings object. While MoveSliderContinously has enabled it, Update moves the slider by half of
 * deltaTime per frame, taking two seconds for each full sweep. Changes pass through a callback
 * that clamps the value to the 0 to 1 range and writes it to settings.
 */
using UnityEngine;

[System.Serializable]
public class SliderBar : MonoBehaviour {
	private SettingsGame settingsGO;
	
	private UISlider slider;
	
	private bool isDisplayed;
	private bool isIncreasing = true;
	
	// Use this for initialization
	public virtual void Start () {
		settingsGO = GameObject.Find("__SettingsGame").GetComponent<SettingsGame>();
		
		slider = GetComponent<UISlider>();
		
		// Force starts at zero, and the slider is synced to it before the callback is attached.
		settingsGO.SetForceValue(0);
		
		slider.sliderValue = settingsGO.GetForceValue();
		isIncreasing = true;
		
		// Every change, including those made in Update, is clamped and written to settings, so the
		// stored force follows the slider.
		slider.onValueChange = delegate(float val){
			if(val <= 0)
				slider.sliderValue = 0;
			else if(val > 1)
				slider.sliderValue = 1;
			else
				slider.sliderValue = val;
				
			settingsGO.SetForceValue(slider.sliderValue);
			
		};	
	}
	
	// Update is called once per frame
	public virtual void Update () {	
		if(isDisplayed){
			if(isIncreasing){
				// Overshoot past 1 in a frame is snapped back, and the sweep then reverses.
				if(slider.sliderValue >= 1){
					slider.sliderValue = 1;
					isIncreasing = false;
				}
				else
					slider.sliderValue = slider.sliderValue + Time.deltaTime/2;	
			}
			else{
				if(slider.sliderValue <= 0){
					slider.sliderValue = 0;
					isIncreasing = true;
				}
				else
					slider.sliderValue = slider.sliderValue - Time.deltaTime/2;	
			}
		}
	}
	
	/// <summary>
	/// Shows motion only: false freezes the slider at its current value without resetting it.
	/// </summary>
	public virtual void MoveSliderContinously(bool flag){
		isDisplayed = flag;
	}
	
	/// <summary>
	/// Sets force and slider back to zero and makes the next sweep go upward.
	/// </summary>
	public virtual void ResetValues(){
		settingsGO.SetForceValue(0);	
		
		slider.sliderValue = settingsGO.GetForceValue();
		isIncreasing = true;
	}
}
