using UnityEngine;

public class SkyView : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int index=0;
		foreach (Transform element in transform) {
			// Only the child whose position equals the numeric value of gameMode stays active, so
			// child order must follow the enum order.
			element.gameObject.SetActive(index==(int)GameData.Instance.gameMode);
            index++;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
