/*
 * A Unity component carrying one serialized integer effect parameter, set by a scene and read or
 * changed through its property.
 */
using UnityEngine;
namespace MelsaVo
{
    public class GameplayCardEffect : MonoBehaviour
    {
        #region Fields
        [SerializeField]
        private int currentEffectParameter;
        #endregion Fields

        #region Properties
        public int CurrentEffectParameter { get => currentEffectParameter; set => currentEffectParameter = value; }
        #endregion Properties
    }
}
