/*
 * Each frame, reads the shared RCC_UIController.ChangeCount and uses it to choose which of two car
 * controllers runs and which car body is slowed. The inactive car gets high Rigidbody drag and the
 * active one low drag. ChangeCount 0 also sets ischangeRcc true, and 1 sets it false.
 */
using UnityEngine;

public class CahngeRccControl : MonoBehaviour {

    public RCC_CarControllerV3 rcc;
    public RCC_CarControllerV3 rcc2;

    public GameObject Car1;
    public GameObject Car2;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // This wraps the count so repeated toggling gives 0, 1, 0. A value of 2 becomes 0, while a
        // negative value matches no branch below and changes nothing.
        if (RCC_UIController.ChangeCount > 1)
        {
            RCC_UIController.ChangeCount = 0;
        }

        if (RCC_UIController.ChangeCount == 0)
        {
            Debug.Log("1111111111111111"+RCC_UIController.ChangeCount);
            rcc.enabled = false;
            rcc2.enabled = true;
            Car1.transform.GetComponent<Rigidbody>().drag = .75f;
            Car2.transform.GetComponent<Rigidbody>().drag = .05f;
        }
        if (RCC_UIController.ChangeCount == 1)
        {
            Debug.Log("222222222222222" + RCC_UIController.ChangeCount);
            rcc2.enabled = false;
            rcc.enabled = true;
            Car2.transform.GetComponent<Rigidbody>().drag = .751f;
            Car1.transform.GetComponent<Rigidbody>().drag = .05f;
        }

        if (RCC_UIController.ChangeCount == 0)
        {
            RCC_UIController.ischangeRcc = true;
        }

        if (RCC_UIController.ChangeCount == 1)
        {
            RCC_UIController.ischangeRcc = false;
        }

       
	}
}
