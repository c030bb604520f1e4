/*
 * Lazily creates a T by cloning the prefab at the Resources path "Manager/" plus the type's full
 * name, and returns its T component.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T> {
  private static T instance;

  public static T Instance {
    get {
      if (Singleton<T>.instance == null) {

		UnityEngine.Object tempObj = Resources.Load("Manager/"+(typeof(T).ToString()));

        GameObject obj = Object.Instantiate(tempObj) as GameObject;
        Singleton<T>.instance = obj.GetComponent<T>();
      }
      return Singleton<T>.instance;
    }
  }
}
