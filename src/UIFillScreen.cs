using UnityEngine;

public class UIFillScreen : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		GlobalDefine.init();
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) {
			// The height is fixed at 480 and the width follows the aspect: 16:9 gives 853 x 480
			// after truncation.
			float w = 480f *  GlobalDefine.ScreenAspect;
			widget.SetDimensions((int)w, 480);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Scale is reset once on the first frame, then the component switches itself off.
		transform.localScale = Vector3.one;
		enabled = false;
	}
}
