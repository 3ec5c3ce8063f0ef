/*
 * On each frame, hides some of kingObj, qeenObj and jaletObj according to the king card effect's
 * current parameter. It only hides them and never shows them again.
 */
using MelsaVo;
using UnityEngine;

public class KingCheck : MonoBehaviour
{
    [SerializeField]
    private GameObject kingObj;
    [SerializeField]
    private GameObject qeenObj;
    [SerializeField]
    private GameObject jaletObj;

    [SerializeField]
    private GameplayCardEffect kingCardEffect;

    void Awake()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each paired case hides the objects of two single cases and equals their sum: 5 = 1 + 4,
        // 8 = 1 + 7, 11 = 4 + 7. Any other value changes nothing.
        switch (kingCardEffect.CurrentEffectParameter)
        {
            case 1:
                jaletObj.SetActive(false);
                break;
            case 4:
                qeenObj.SetActive(false);
                break;
            case 7:
                kingObj.SetActive(false);
                break;
            case 5:
                jaletObj.SetActive(false);
                qeenObj.SetActive(false);
                break;
            case 8:
                kingObj.SetActive(false);
                jaletObj.SetActive(false);
                break;
            case 11:
                kingObj.SetActive(false);
                qeenObj.SetActive(false);
                break;

        }
    }
}
