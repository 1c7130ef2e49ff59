/*
 * At Start, creates nine copies of buttonTemp under this object, resets each transform and numbers
 * them 1 through 9 in order.
 */
using UnityEngine;

public class ButtonSpawner : MonoBehaviour {

    public GameObject buttonTemp;
	// Use this for initialization
	void Start () {

        spawnButtons();
	}

    public void spawnButtons()
    {
        for(int i =0; i < 9; i++)
        {
         GameObject butt =   Instantiate(buttonTemp);
            butt.transform.SetParent(transform);
            Utilities.reset(butt.transform);
            butt.GetComponent<NumberButton>().setNumber(i + 1);
        }
    }

}
