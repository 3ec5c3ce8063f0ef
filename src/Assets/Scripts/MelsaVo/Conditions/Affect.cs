using UnityEngine;
using System;
using System.Globalization;
namespace MelsaVo.Conditions
{
    [Serializable]
    public class Affect
    {
        #region Fields
        // The lifetime, written in the ru-RU culture: a new Affect lives until the moment it was made.
        [SerializeField]
        private string lifeTimeInString = DateTime.Now.ToString(CultureInfo.CreateSpecificCulture("ru-RU"));
        #endregion Fields

        #region Properties
        public string LifeTimeInString { get => lifeTimeInString; set => lifeTimeInString = value; }
        #endregion Properties
    }
}
namespace MelsaVo.Maker
{
}
