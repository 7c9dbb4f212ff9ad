using UnityEngine;

namespace PostFX
{
/// <summary>
/// A post effect living on the camera as long as this component does.
/// </summary>
public class Effect : MonoBehaviour
{
	public void Destroy()
	{
		Object.Destroy(this);
	}
}
}
