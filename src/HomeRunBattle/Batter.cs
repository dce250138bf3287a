/*
 * Drives the batter's Animator: triggers for concentrating and swinging, bool flags for end poses
 * that hide the bat, and state-name checks on layer 0.
 */
using UnityEngine;

namespace HomeRunBattle{
	public class Batter : MonoBehaviour {
		public GameObject bat;
		private Animator animator;
		private float foulFront = 2.3f;
		private float front = 1.8f;
		private float ideal = 0.3f;
		private float back = -0.75f;
		private float foulBack = -0.9f;

		void Start () {
			animator = GetComponent<Animator>();
		}

		void Update () {
		
		}

		/// <summary>
		/// The Animator resets a trigger once it fires a transition, unlike the bools set below.
		/// </summary>
		public void Concentrate () {
			animator.SetTrigger("concentrate");		
		}

		public void Swing () {
			animator.SetTrigger("swing");
		}

		public bool isIdle
		{
			get{
				return animator.GetCurrentAnimatorStateInfo(0).IsName("idle");
			}
		}
		public bool isConcentrate
		{
			get{
				return animator.GetCurrentAnimatorStateInfo(0).IsName("concentrate");
			}
		}

		/// <summary>
		/// Each end-pose flag stays true until Init clears all three and shows the bat again.
		/// </summary>
		public void Win(){
			bat.SetActive(false);
			animator.SetBool("win",true);
		}

		public void Win2(){
			bat.SetActive(false);
			animator.SetBool("win2",true);
		}

		public void Lose(){
			bat.SetActive(false);
			animator.SetBool("lose",true);
		}

		public void Init(){
			bat.SetActive(true);
			animator.SetBool("win",false);
			animator.SetBool("win2",false);
			animator.SetBool("lose",false);
		}
	}
}
