/*
 * Three enums in the ChartboostSDK namespace: click error kinds, level categories numbered 1 to 5,
 * and status bar behaviours.
 */
using UnityEngine;

namespace ChartboostSDK {
	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}

	public enum CBLevelType {
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA          = 2,
		CHARACTER_LEVEL       = 3,
		OTHER_SEQUENTIAL      = 4,
		OTHER_NONSEQUENTIAL   = 5
	}

	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}
}
