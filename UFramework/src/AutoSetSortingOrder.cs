using UnityEngine;

/// <summary>
/// Sets the sortingOrder property of every child SpriteRenderer and
/// MeshRenderer from the sorting value of the object's position on the map.
///
/// Component sets sortingOrder once in Start() function. 
/// </summary>
public class AutoSetSortingOrder : MonoBehaviour
{
	void Start()
	{
		AutoSetSorting();
	}

	public void AutoSetSorting()
	{
		int sz = MapHelper.GetSortingZByPos(transform.position);

		var spriteRenderers = transform.GetComponentsInChildren<SpriteRenderer>();
		for (int i = 0; i < spriteRenderers.Length; ++i)
		{
			spriteRenderers[i].sortingOrder = sz;
		}
		
		var meshRenderers = transform.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < meshRenderers.Length; ++i )
		{
			meshRenderers[i].sortingOrder = sz;
		}
	}	

}
