using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Generic : MonoBehaviour {
	
	/// <summary>
	/// Used to acquire all the objects of the type T.
	/// </summary>
	/// <returns>An array list of MonoBehaviours of the specified type</returns>
	public static List<T> GetObjectsOfTypeInRadius<T>(Vector3 position, float radius) where T : MonoBehaviour 
	{
		// Create a list to return
		List<T> listOfItems = new List<T>(GetAllObjectsByType<T>());
		List<T> returnList = new List<T>();
		
		// For every object in the listOfObjects, iterate and add those who are within the radius to returnList
		foreach(T obj in listOfItems)
		{
			// The distance check is inclusive, and the caller's own object is returned when it is
			// of type T.
			if(Vector3.Distance(position, obj.transform.position) <= radius)
			{
				returnList.Add(obj);
			}	
		}
		
		return returnList;
	}
	
	/// <summary>
	/// Used to acquire all the objects of the type T.
	/// </summary>
	/// <returns>An array list of MonoBehaviours of the specified type</returns>
	public static T[] GetAllObjectsByType<T>() where T : MonoBehaviour
	{
		// FindObjectsOfType only finds active objects, so inactive ones are never returned.
		return FindObjectsOfType(typeof(T)) as T[];
	}
	
	/// <summary>
	/// Used to acquire a random object of the type T. If none are found in the world, it will return null.
	/// </summary>
	/// <returns>Random MonoBehaviour of specified type, or null if none found in game world</returns>
	public static T GetRandomObjectByType<T>() where T : MonoBehaviour
	{
		List<T> listOfObjects = new List<T>(GetAllObjectsByType<T>());
		if( listOfObjects.Count > 0 )
		{
			// The integer Random.Range excludes its upper bound, so the index is always valid.
			return listOfObjects[UnityEngine.Random.Range(0, listOfObjects.Count)];
		}
		// Returns null when no object of the type exists.
		return default(T);
	}

	/// <summary>
	/// Gets the nearest object by type.
	/// </summary>
	/// <returns>
	/// The nearest object by type.
	/// </returns>
	/// <param name='currentPosition'>
	/// Reference position.
	/// </param>
	public static T GetNearestObjectByType<T>(Vector3 currentPosition) where T : MonoBehaviour
	{
		List<T> listOfItems = new List<T>(GetAllObjectsByType<T>());
		if( listOfItems.Count > 0 )
		{
			// Temporarily set the closest as the first object of this type in the array as default
			T closestItem = listOfItems[0];
			
			// Check all the objects to see which one is closer than the current closest object
			foreach(T item in listOfItems)
			{
				// With "<=", later items win ties, so equally distant objects yield the last one
				// in the list.
				if(Vector3.Distance(currentPosition, item.gameObject.transform.position) <=
					Vector3.Distance(currentPosition, closestItem.gameObject.transform.position) )
				{
					closestItem = item;
				}
			}
			return closestItem;
		}
		return default(T);
	}
	
	/// <summary>
	/// Replaces the underscores by spaces. Gets rid of all instances of '_' 
	/// by replacing it with ' ' in the given string.
	/// </summary>
	/// <returns>
	/// Underscore-free string.
	/// </returns>
	/// <param name='input'>
	/// Input.
	/// </param>
	public static string ReplaceUnderscoresBySpaces(string input)
	{
		return input.Replace("_", " ");
	}
	
	/// <summary>
	/// Gets the game object at ray, searches and returns the object at the given ray.
	/// </summary>
	/// <returns>
	/// The game object at ray.
	/// </returns>
	/// <param name='ray'>
	/// Ray.
	/// </param>
	public static GameObject GetGameObjectAtRay(Ray ray)
	{
		// Hits are limited to 100 units, and the method returns null when nothing is hit.
		RaycastHit[] listOfHits = Physics.RaycastAll(ray, 100);
		// RaycastAll gives hits in no set order, so the nearest is put first.
		System.Array.Sort(listOfHits, (a, b) => a.distance.CompareTo(b.distance));
		if(listOfHits.Length > 0)
			return listOfHits[0].transform.gameObject;
		else
			return null;
	}

	public static bool 
		CompareIEnumerable<T>(IEnumerable<T> left, IEnumerable<T> right)
	{
		// Two nulls count as equal through this reference check.
		if (ReferenceEquals(left, right))
		{
			return true;
		}
		
		if (left == null || right == null)
		{
			return false;
		}
		
		// The comparison is order-sensitive, element by element, using default equality.
		return left.SequenceEqual(right);
	}
}
