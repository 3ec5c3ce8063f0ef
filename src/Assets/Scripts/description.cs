/*
 * Shows the description panel while the pointer is over this object's collider and hides it again
 * when the pointer leaves.
 */
using UnityEngine;

public class description : MonoBehaviour
{
   public GameObject descriptionPanel;

    void OnMouseEnter()

    {

        descriptionPanel.SetActive(true);

    }

    void OnMouseExit()

    {

        descriptionPanel.SetActive(false);

    }
}
