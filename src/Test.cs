using UnityEngine;

/// <summary>
/// Test component with an Inspector reference to a BaseInput and a public Ccc method.
/// </summary>
public class Test : MonoBehaviour {

	public ZendaRa.StrategyGameKit.BaseInput  input;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Public and parameterless, so it can be chosen as a UnityEvent target in the Inspector.
	/// </summary>
	public void Ccc() {
		print("ccc");
	}
}
