using System.Collections.Generic;
using UnityEngine;

public class HintButton : MonoBehaviour
{
    public Hint hint;

    public int numberOfHints;

    public GameObject hints;
    public GameObject [] children;

    public List < Hint > hintArrows;
    
    private void Start()
    {
        // hints must have at least as many children as there are "Hint"-tagged objects, since one
        // arrow is read from hints for each tagged object.
        children = GameObject.FindGameObjectsWithTag("Hint");

        for (int i = 0; i < children.Length; i++)
        {
            hintArrows.Add(hints.transform.GetChild(i).GetComponent<Hint>());
        }

        for (int i = 0; i < children.Length; i++)
        {
            children[i].SetActive(false);
        }
    }

    public void HintsUp()
    {
        numberOfHints++;
    }
    
    public void RevealHint()
    {
        for (int i = 0; i < children.Length; i++)
        {
            // Shows the arrows whose value equals the click count minus one, so the first HintsUp
            // reveals value 0.
            if (hintArrows[i].value == numberOfHints - 1) //this is dependent on how many times the player clicks
            {
                hintArrows[i].gameObject.SetActive(true);
            }
        }
    }
    
    
}
