using UnityEngine;
namespace MelsaVo
{
    public static class Localizator
    {
        #region Methods
        // The texts of a language are the lines "key=text" of the text asset Localization/<language>.
        public static string GetText(string key)
        {
            TextAsset texts = Resources.Load<TextAsset>("Localization/" + Game.Instance.Language);
            foreach (string line in texts.text.Split('\n'))
            {
                if (line.StartsWith(key + "="))
                {
                    return line.Substring(key.Length + 1).TrimEnd('\r');
                }
            }
            return key;
        }
        #endregion Methods
    }
}
