/*
 * Lays the level objects out in a straight line each time the component is enabled, in the editor
 * as well. Object i goes to startPosition + step * i, so with a step of (0, 100, 0) the third
 * object sits 200 units from the first.
 */
using System.Collections.Generic;
using UnityEngine;
using MelsaVo;

[ExecuteInEditMode]
public class MapLevelsSpaceMaker : MonoBehaviour
{
  
    [Space]
    [SerializeField]
    private Vector3 startPosition;
    [Space]
    [SerializeField]
    private Vector3 step;
    [Space]
    [SerializeField]
    private List<GameObject> levelsObjects;

    
    
  
    private void OnEnable()
    {
        for (int i = 0; i < levelsObjects.Count; i++)
        {
            levelsObjects[i].transform.localPosition = startPosition + step * i;
        }

    }
}
