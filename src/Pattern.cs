/*
 * Loads light patterns from the "patrones" text resource as a grid of single digits, one row per
 * pattern, and hands out rows by index. It also remembers which row is the current firefly
 * pattern, so other code can match it or avoid it.
 */
using UnityEngine;

public class Pattern : MonoBehaviour
{
    private int[,] patterns;

    /// <summary>
    /// Starts negative, so calling Get with this value throws until SetFireflyPattern has been
    /// called.
    /// </summary>
    private int fireflyPattern = -666;

    public void Awake()
    {
        Import();
    }

    /// <summary>
    /// Returns a fresh copy of the row, and number must be below GetNumberOfPatterns.
    /// </summary>
    public int[] Get(int number)
    {
        int[] pattern = new int[patterns.GetLength(1)];

        for (int i = 0; i < patterns.GetLength(1); i++)
        {
            pattern[i] = patterns[number, i];
        }

        return pattern;
    }

    public void SetFireflyPattern(int number)
    {
        fireflyPattern = number;
    }

    public int GetFireflyPattern()
    {
        return fireflyPattern;
    }

    public void Import()
    {
        TextAsset importedFile = Resources.Load("patrones") as TextAsset;
        ImportedPatterns importedPatterns = JsonUtility.FromJson<ImportedPatterns>(importedFile.text);

        // The column count comes from the first row, so a longer row later throws when it is
        // written into the grid.
        patterns = new int[importedPatterns.patterns.Length, importedPatterns.patterns[0].Length];

        int length = importedPatterns.patterns[0].Length;


        for ( int i = 0; i < importedPatterns.patterns.Length; i++ )
        {
            if ( length == importedPatterns.patterns[i].Length )
            {
                length = importedPatterns.patterns[i].Length;
            }
            else
            {
                Debug.LogError("Row " + i + " is not equal to Row: " + (i-1));
            }
        }
        for (int i = 0; i < importedPatterns.patterns.Length; i++)
        {
            char[] pattern = importedPatterns.patterns[i].ToCharArray();
            for (int j = 0; j < importedPatterns.patterns[i].Length; ++j)
            {
                // Each character becomes one digit, so "1001" gives 1, 0, 0, 1, and any non-digit
                // character makes int.Parse throw.
                patterns[i, j] = int.Parse(string.Empty + pattern[j]);

            }
        }





    }

    public int GetNumberOfPatterns()
    {
        return patterns.GetLength(0);
    }
}
