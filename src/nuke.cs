using UnityEngine;

public class nuke : MonoBehaviour {

	public bool nuke1;

	/// <summary>
	/// Shooting the nuke pickup sets nuke1; the zombies and the boss look it up and die.
	/// </summary>
	private void Damage(float damage)
	{
		nuke1 = true;
	}
}
