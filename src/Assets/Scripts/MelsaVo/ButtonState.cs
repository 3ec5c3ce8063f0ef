/*
 * Turns the Button on the same object on or off and tints its Image white or gray to match, so the
 * object needs both components.
 */
using UnityEngine;
using UnityEngine.UI;
namespace MelsaVo
{
    public class ButtonState : MonoBehaviour
    {
        #region Methods
        public void Enabled()
        {
            GetComponent<Button>().enabled = true;
            GetComponent<Image>().color = Color.white;
        }
        public void Disabled()
        {
            GetComponent<Button>().enabled = false;
            GetComponent<Image>().color = Color.gray;
        }
        #endregion Methods
    }
}
