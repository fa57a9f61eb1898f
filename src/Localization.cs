/*
 * Switches the visible menu labels between English and Portuguese by matching the current string
 * of each UI Text, inactive ones included, against a fixed two-column table.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Localization
{
    static readonly string[,] menuTexts =
    {
        { "Play", "Jogar" },
        { "Settings", "Configurações" },
        { "Inventory", "Inventário" },
        { "Store", "Loja" },
        { "Credits", "Créditos" },
        { "Leaderboard", "Classificação" },
        { "Not enough ZTags", "ZTags insuficientes" }
    };

    public static void ChangeLanguage(string language)
    {
        // Any language other than exactly "English" selects the Portuguese column.
        int column = language.Equals("English") ? 0 : 1;

        foreach (Text uiText in Object.FindObjectsOfType<Text>(true))
        {
            for (int row = 0; row < menuTexts.GetLength(0); row++)
            {
                // Matching either column lets the switch work in both directions; for example,
                // "Loja" becomes "Store" when English is chosen. A Text whose string is not in the
                // table stays as it is.
                if (uiText.text == menuTexts[row, 0] || uiText.text == menuTexts[row, 1])
                {
                    uiText.text = menuTexts[row, column];
                }
            }
        }
    }
}
