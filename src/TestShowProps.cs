/*
 * Each frame, finds the user car's PropsController once that car exists, and swaps the GUI texture
 * to textures[currentProp] whenever the held prop changes.
 */
using UnityEngine;


public class TestShowProps:MonoBehaviour
{
	public PropsController props = null;
	private int shownProp;
	public Texture[] textures;

	private void Update ()
	{
		if(props==null)
		{
			GameObject car = CarsManager.Instance.GetUserCar();
			if(car==null)
			{
				return;
			}
			props = car.GetComponent<PropsController>();
		}
		int currentProp = (int)props.currentProp;
		// textures needs one texture per prop value used as index.
		if(currentProp!=shownProp)
		{
			shownProp=currentProp;
			this.guiTexture.texture = textures[shownProp];
		}
	}
}
