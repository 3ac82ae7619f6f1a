using UnityEngine;

public class head : MonoBehaviour {

	public bool headshot;

	/// <summary>
	/// A ball on the head reaches this first, then the zombie, which reads headshot.
	/// </summary>
	private void Damage(float damage)
	{
		headshot = true;
	}
}
