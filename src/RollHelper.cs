/*
 * Each frame, eases a horizontal container toward the nearest item slot, reports that slot as
 * ShopView's current selection and enlarges the character there. Spacing is container width
 * divided by containsItem, computed once in Init.
 */
using UnityEngine;
using UnityEngine.UI;
public class RollHelper : MonoBehaviour {
	public float rate; 
	/// <summary>
	/// 位移量
	/// </summary>
	public int shift;
	private float inverseItemSpacing;
	public int containsItem;


	private RectTransform rectTrans;
	public int index = 0;

	public float containerWidth;
	public float itemSpacing;

	Vector2 anchoredPosition = new Vector2();

	public bool isWidth=true;
	void Start ()
	{
		Init();
		
	}

	void Update ()
	{
		ChangeStatus();
		CharacterMul();
	}

	void CharacterMul() {
		if (index < ShopView.instance.containCharacter) {
			// For example, width 1000 and containsItem 5 give spacing 200; x = -390 gives index 2
			// and rate 0.95, for a scale near 1.475. A negative rate clamps to scale 1 in Lerp.
			rate = 1 - Mathf.Abs((anchoredPosition.x - (index * -1 * itemSpacing + shift)) * inverseItemSpacing);

			ShopView.instance.character_GameObjs[index].transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 1.5f, rate);

			if (index > 0)

				ShopView.instance.character_GameObjs[index - 1].transform.localScale = Vector3.one;
			if (index <( ShopView.instance.containCharacter - 1))
				ShopView.instance.character_GameObjs[index + 1].transform.localScale = Vector3.one;
		}
	}

	void ChangeStatus() {
		anchoredPosition.x = rectTrans.anchoredPosition.x;

		// The selection is written before index is recomputed below, so ShopView receives the
		// previous frame's index.
		if (index != ShopView.instance.CurrentSelectCharacter && index<ShopView.instance.containCharacter) {
			ShopView.instance.CurrentSelectCharacter = index;

		}

	
		// Nearest slot is -x/spacing rounded; positive x clamps to 0, with no upper clamp.
		index = Mathf.RoundToInt(-(anchoredPosition.x / itemSpacing));

		if (index < 0) index = 0;

		//根据容器的宽度,移动量等
		anchoredPosition.x = Mathf.Lerp(anchoredPosition.x, index * -1 * itemSpacing + shift, Time.deltaTime);

		rectTrans.anchoredPosition = anchoredPosition;
	}

	void Init() {
		rectTrans = GetComponent<RectTransform>();
		anchoredPosition = rectTrans.anchoredPosition;
		anchoredPosition.y = rectTrans.anchoredPosition.y;
			containerWidth = rectTrans.sizeDelta.x;
		itemSpacing = containerWidth / containsItem;

		inverseItemSpacing = containsItem / containerWidth;
	}
	

}
