using UnityEngine;


public class TestShowProps:MonoBehaviour
{
	public PropsController props = null;
	private int i;
	public Texture[] ts;

	private void Update ()
	{
		// Polls each frame until the user car exists, then caches its PropsController.
		if(props==null)
		{
			GameObject p = CarsManager.Instance.GetUserCar();
			if(p==null)
			{
				return;
			}
			props = p.GetComponent<PropsController>();
		}
		int j = (int)props.currentProp;
		// ts needs one texture per prop value used as index.
		if(j!=i)
		{
			i=j;
			this.guiTexture.texture = ts[i];
		}
	}
}
