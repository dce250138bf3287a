using UnityEngine;

namespace HomeRunBattle{
	public class Ball : MonoBehaviour {
		private Animator animator;

		void Start () {
			animator = GetComponent<Animator>();
		}

		/// <summary>
		/// Plays the trajectory state named by key, e.g. "fastball_overarm", at speed km/h.
		/// </summary>
		public void SetPitchTrajectory(string key, int speed){
			animator.SetFloat("speed", speed);
			animator.Play(key);
		}
	}
}
