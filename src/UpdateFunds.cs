/*
 * Shows the funds for one currency in a text label. Whenever a purchase succeeds or stored data
 * changes, it animates the number toward the new total.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using SIS;

public class UpdateFunds : MonoBehaviour {
	
	public Text label;
	public string currency;
	private int curValue;
	public float duration = 2f;
	 
	void OnEnable()
	{
		IAPManager.purchaseSucceededEvent += UpdateValue;
		DBManager.updatedDataEvent += UpdateValue;
		
		if(!DBManager.GetInstance())
			return;
			
		int funds = DBManager.GetFunds(currency);
		label.text = funds.ToString();
		curValue = funds;
	}
	
	void OnDisable()
	{
		IAPManager.purchaseSucceededEvent -= UpdateValue;
		DBManager.updatedDataEvent -= UpdateValue;
	}
	
	void UpdateValue()
	{
		UpdateValue(null);
	}
	
	void UpdateValue(string s)
	{
		// Stopping any running count first means the new count starts from curValue, the figure
		// currently shown.
		StopCoroutine("CountTo");
		
		if(gameObject.activeInHierarchy)
			StartCoroutine("CountTo", DBManager.GetFunds(currency));
	}
	
	IEnumerator CountTo(int target)
	{

		int start = curValue;
		float timer = 0f;
		while(timer < duration)
		{
			float progress = timer / duration;
			
			// With start 100, target 200 and duration 2, progress is 0.25 at 0.5 seconds, so the
			// label shows 125.
			curValue = (int)Mathf.Lerp(start, target, progress);
			label.text = curValue+"";
			
			yield return null;
			timer += Time.deltaTime;
		}
		
		curValue = target;
		label.text = curValue+"";
	}

}
