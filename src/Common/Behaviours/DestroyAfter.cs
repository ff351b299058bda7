/*
 * Destroys its object once delay seconds pass after Awake, on the real clock checked in OnGUI or
 * on scaled game time checked in Update.
 */
using UnityEngine;

namespace Common.Behaviours {
	public class DestroyAfter : MonoBehaviour {
		public bool realtime      = true;
		public float  delay          = 1.0f;

		/// <summary>
		/// Stays at the largest float until a deadline is computed, so Check cannot fire before
		/// then.
		/// </summary>
		float         activationTime = float.MaxValue;

		void Awake() {
			CalculateDestroyTime();
		}

		/// <summary>
		/// Calling again restarts the countdown from now: delay 1 at time 10 gives a deadline of
		/// 11.
		/// </summary>
		public void CalculateDestroyTime() {
			if(realtime)
				activationTime = Time.realtimeSinceStartup + delay;
			else
				activationTime = Time.time + delay;
		}
	
		void Update() {
			if(!realtime)
				Check(Time.time);
		}

		void OnGUI() {
			if(realtime)
				Check(Time.realtimeSinceStartup);
		}

		void Check(float time) {
			if(time > activationTime) {
				Destroy(gameObject);
			}
		}
	}
}
