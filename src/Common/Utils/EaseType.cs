/*
 * Serializable list of easing names: Lerp, plus In, Out and InOut forms of ten curve families from
 * Quad to Bounce.
 */
using System;

namespace Common.Utils
{
	[ System.Serializable ]
	public enum EaseType{
		Lerp,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InOutCubic,
		InQuart,
		OutQuart,
		InOutQuart,
		InQuint,
		OutQuint,
		InOutQuint,
		InSine,
		OutSine,
		InOutSine,
		InExpo,
		OutExpo,
		InOutExpo,
		InCirc,
		OutCirc,
		InOutCirc,
		InElastic,
		OutElastic,
		InOutElastic,
		InBack,
		OutBack,
		InOutBack,        InBounce,
		OutBounce,
		InOutBounce
	}
}
