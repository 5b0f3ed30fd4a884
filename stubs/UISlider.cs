// Stand-in for NGUI's UISlider, which cannot be had here: setting sliderValue to a new value calls onValueChange with it.
using System;
using UnityEngine;

public class UISlider : MonoBehaviour {
	public Action<float> onValueChange;
	float value;

	public float sliderValue {
		get => value;
		set {
			if (this.value == value)
				return;
			this.value = value;
			onValueChange?.Invoke(value);
		}
	}
}
