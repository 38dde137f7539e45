using UnityEngine;
using UnityEngine.UI;

namespace SolteZo {
	public abstract class CBaseScreen : MonoBehaviour {
		public float cv = 1;
		public float screenAspect { get { return cv; } }
		protected bool hasBackKey;

		/// <summary>
		/// only use this method if you does not implement any Init method.
		/// </summary>
		/// <param name="hasBackKey"></param>
		public virtual void Init(bool hasBackKey) {
			this.hasBackKey = hasBackKey;
			// The parent needs a child named "Camera" with a Camera component.
			Camera cam = transform.parent.Find("Camera").GetComponent<Camera> ();
			// Uses the larger of 720/width and 1280/height. Example: 720x1440 gives 1.0 and 0.889,
			// so 1.0.
			float org = (float)720 / Screen.width;
			float org1 = (float)1280 / Screen.height;
			float org2 = org > org1 ? org : org1;
			cam.orthographicSize = org2;
			cv = org2;
		}

		public virtual void Update() { }

		public virtual void Show() { }

		public virtual void OnShow() { }

		public virtual void OnHide(CBaseScreen nextscreen) { }

		/// <summary>
		/// on back key released
		/// 	if the class is not implemeted. this method hasn't be called
		/// </summary>
		public virtual void OnBackKeyReleased() { }
	}
}
