/*
 * Shows the cost hint object for one second and then hides it again. PlayerScript calls ShowCost
 * when an action it was asked to do is refused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextScript : MonoBehaviour
{

    public GameObject costText;

    public void ShowCost()
    {
        StartCoroutine(ShowCostText());
    }

    private IEnumerator ShowCostText()
    {
        costText.SetActive(true);
        yield return new WaitForSeconds(1f);
        costText.SetActive(false);
        yield return 0;
    }
}
