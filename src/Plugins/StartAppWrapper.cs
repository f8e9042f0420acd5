/*
 * Declares an empty StartApp MonoBehaviour with no fields or behavior.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

namespace StartApp {
	public class StartAppWrapper : MonoBehaviour {
	}
}
