/*
 * Drives the pitcher's animation and picks each pitch. Throw fires the animator trigger, and
 * ReleaseBall draws a pitch type and speed from the speed table. ReleaseBall stores them for the
 * pitchTypeName and speed properties, and passes the ball a trajectory name built from the type's
 * name plus "_overarm". Start must run before Throw or isIdle, since both use the animator it
 * caches.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HomeRunBattle
{
	public class Pitcher : MonoBehaviour {
		public Ball ball;

		Animator animator;
		public bool isIdle{
			get{
				// Only looks at animator layer 0 and a state named "idle".
				return animator.GetCurrentAnimatorStateInfo(0).IsName("idle");
			}
		}

		public enum PITCH_TYPE{
			FastBall,
			Fork,
			Curve,
			Shoot,
			Slider,
			TwoSeam,
			CutBall,
			ChangeUp,
			Sinker,
			Screw,
			VSlider,
			/// <summary>
			/// Max has no entry in either name table and appears in no BallParams list.
			/// </summary>
			Max
		}

		public static Dictionary<PITCH_TYPE, string> PitchTypeNames = new Dictionary<PITCH_TYPE, string>{
			{ PITCH_TYPE.FastBall, 	"fastball" },
			{ PITCH_TYPE.Fork, 		"forkball" },
			{ PITCH_TYPE.Curve, 	"curveball" },
			{ PITCH_TYPE.Shoot, 	"shootball" },
			{ PITCH_TYPE.Slider, 	"slider" },
			{ PITCH_TYPE.TwoSeam, 	"twoseam" },
			{ PITCH_TYPE.CutBall, 	"cutball" },
			{ PITCH_TYPE.ChangeUp, 	"changeup" },
			{ PITCH_TYPE.Sinker,	"sinker" },
			{ PITCH_TYPE.Screw, 	"screwball" },
			{ PITCH_TYPE.VSlider,		"vslider" },
		};

		public static Dictionary<PITCH_TYPE, string> PitchTypeNamesJp = new Dictionary<PITCH_TYPE, string>{
			{ PITCH_TYPE.FastBall, 	"ストレート" },
			{ PITCH_TYPE.Fork, 		"フォーク" },
			{ PITCH_TYPE.Curve, 	"カーブ" },
			{ PITCH_TYPE.Shoot, 	"シュート" },
			{ PITCH_TYPE.Slider, 	"スライダー" },
			{ PITCH_TYPE.TwoSeam, 	"ツーシーム" },
			{ PITCH_TYPE.CutBall, 	"カットボール" },
			{ PITCH_TYPE.ChangeUp, 	"チェンジアップ" },
			{ PITCH_TYPE.Sinker, 	"シンカー" },
			{ PITCH_TYPE.Screw, 	"スクリュー" },
			{ PITCH_TYPE.VSlider,	"Vスライダー" },
		};

		/// <summary>
		/// A pitch type with its speed range; ReleaseBall draws a speed with min inclusive and max
		/// exclusive.
		/// </summary>
		public class BallParam{
			public PITCH_TYPE type;
			public int min;
			public int max;
			
			public BallParam(PITCH_TYPE type, int min, int max){
				this.type = type;
				this.min = min;
				this.max = max;
			}
		}

		/// <summary>
		/// Three tiers with rising ranges, each listing the same ten pitch types; Sinker is in none
		/// of them.
		/// </summary>
		public static List<List<BallParam>> BallParams = new List<List<BallParam>>{
			new List<BallParam>{
				new BallParam( PITCH_TYPE.FastBall, 120, 130),
				new BallParam( PITCH_TYPE.TwoSeam,	110, 125),
				new BallParam( PITCH_TYPE.Fork,		100, 115),
				new BallParam( PITCH_TYPE.Shoot,	100, 120),
				new BallParam( PITCH_TYPE.Slider,	100, 120),
				new BallParam( PITCH_TYPE.Curve,	 85, 110),
				new BallParam( PITCH_TYPE.ChangeUp,	 90, 100),
				new BallParam( PITCH_TYPE.CutBall,	110, 125),
				new BallParam( PITCH_TYPE.VSlider,	100, 115),
				new BallParam( PITCH_TYPE.Screw,	100, 115),
			},
			new List<BallParam>{
				new BallParam( PITCH_TYPE.FastBall, 130, 140),
				new BallParam( PITCH_TYPE.TwoSeam,	125, 135),
				new BallParam( PITCH_TYPE.Fork,		100, 125),
				new BallParam( PITCH_TYPE.Shoot,	105, 130),
				new BallParam( PITCH_TYPE.Slider,	105, 130),
				new BallParam( PITCH_TYPE.Curve,	 90, 120),
				new BallParam( PITCH_TYPE.ChangeUp,	105, 120),
				new BallParam( PITCH_TYPE.CutBall,	125, 135),
				new BallParam( PITCH_TYPE.VSlider,	100, 120),
				new BallParam( PITCH_TYPE.Screw,	100, 120),
			},
			new List<BallParam>{
				new BallParam( PITCH_TYPE.FastBall, 140, 160),
				new BallParam( PITCH_TYPE.TwoSeam,	130, 155),
				new BallParam( PITCH_TYPE.Fork,		110, 135),
				new BallParam( PITCH_TYPE.Shoot,	120, 150),
				new BallParam( PITCH_TYPE.Slider,	120, 150),
				new BallParam( PITCH_TYPE.Curve,	 85, 130),
				new BallParam( PITCH_TYPE.ChangeUp,	110, 140),
				new BallParam( PITCH_TYPE.CutBall,	130, 155),
				new BallParam( PITCH_TYPE.VSlider,	115, 145),
				new BallParam( PITCH_TYPE.Screw,	115, 145)
			}
		};


		// Use this for initialization
		void Start () {
			animator = GetComponent<Animator>();
		}
			

		// Update is called once per frame
		void Update () {
		
		}

		public void Throw(){
			animator.SetTrigger("throw");
		}
		
		PITCH_TYPE pitchType;
		public string pitchTypeName{
			get{
				// Until ReleaseBall first runs, pitchType keeps its default, FastBall.
				return PitchTypeNamesJp[pitchType];
			}
		}

		int realSpeed;
		public int speed{
			get{
				return realSpeed;
			}
		}
		public int ballCount { get; set; }

		public void ReleaseBall(){
			SoundMaster.PlaySE(SEData.MG_PITCHING, 0);

			// This always reads the third tier; the bound comes from the first list, which also
			// has ten entries, so the index is 0 to 9.
			BallParam param = BallParams [2] [Random.Range (0, BallParams [0].Count)];
			pitchType = param.type;
			// The integer Random.Range excludes max, so a FastBall here gets 140 to 159.
			realSpeed = Random.Range (param.min, param.max);
			// For example, a FastBall becomes "fastball_overarm".
			ball.SetPitchTrajectory(PitchTypeNames[pitchType] + "_overarm", realSpeed);
		}
	}
}
