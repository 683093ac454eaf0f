/*
 * Shows one random tip on its TextMesh, or destroys its object when the roll exceeds appearChance,
 * then removes this script component.
 */
using UnityEngine;

public class TipsScript : MonoBehaviour {
	public int appearChance = 35;

	string[] tips = {"Random Tip 1\nTap shortly to shoot\nstraight up!","Random Tip 2\nBuy Speedstarts\nin the shop!", "Random Tip 3\nFinish challenges\nto get coins!", "Random Tip 4\nThe higher the Score\nthe more bonus coins!"};

	void Start () {
		// The roll is 0–99 and the tip stays only for values up to appearChance, so a value of 35
		// keeps it 36 times in 100.
		if(Random.Range(0,100)>appearChance){
			Destroy(gameObject);
		}
		GetComponent<TextMesh>().text=tips[Random.Range(0,tips.Length)];
		//Don't execute anything, because finished
		Destroy(this);
	}

}
