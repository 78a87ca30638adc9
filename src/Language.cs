/*
 * Loads the localized UI strings once per run and serves them by message, along with per-language
 * fonts and sprites. Awake picks a text file under Resources/Texts from the system language,
 * splits it into lines and stores them in the static actualText array. Translate then maps each
 * TextMessage value to a fixed line index. All state is static and Awake only loads while
 * sLanguage is empty, so the first Language instance to wake decides the language for later
 * scenes, and Translate must not run before that. DefineTextFont and GetSprite read the same
 * sLanguage to pick Russian or Ukrainian variants.
 */
using UnityEngine;
using UnityEngine.UI;


public class Language : MonoBehaviour {

    /// <summary>
    /// Empty until the first Awake. Afterwards it holds the chosen language name and marks the
    /// texts as loaded.
    /// </summary>
    public static string sLanguage = string.Empty;

    /// <summary>
    /// When true, Awake forces "Ukrainian", which has no text-file branch of its own, so it gets
    /// the English texts but the RU font and UA sprites.
    /// </summary>
    private bool isDebug = false;
    /// <summary>
    /// One entry per line of the loaded file; Translate indexes it directly, so the file's line
    /// order must match the indices used there.
    /// </summary>
    public static string[] actualText;

    private TextAsset sourceTexts;

    public static Font RU;
    public static Font EN;

    private int count;
    
    void Awake()
    {
        if (sLanguage == string.Empty)
        {
            sLanguage = isDebug
                ? "Ukrainian"
                : Application.systemLanguage.ToString();
            
            // Application.systemLanguage gives "Unknown" when the platform can't tell; that case
            // and any language without a branch below load the English file.
            if (sLanguage == "Unknown")
            {
                sourceTexts = Resources.Load<TextAsset>("Texts/English");
            }
            else if (sLanguage == "Russian")
            {
                sourceTexts = Resources.Load<TextAsset>("Texts/" + sLanguage);
                // Only Russian swaps the font on existing Text components here; Ukrainian never
                // reaches this branch.
                SetKyrillicFont();
            }
            else if (sLanguage == "Indonesian")
            {
                sourceTexts = Resources.Load<TextAsset>("Texts/" + sLanguage);
            }
            else if (sLanguage == "Portuguese")
            {
                sourceTexts = Resources.Load<TextAsset>("Texts/" + sLanguage);
            }
            else if (sLanguage == "Turkish")
            {
                sourceTexts = Resources.Load<TextAsset>("Texts/" + sLanguage);
            }
            else if (sLanguage == "Spanish")
            {
                sourceTexts = Resources.Load<TextAsset>("Texts/" + sLanguage);
            }
            else if (sLanguage == "Polish")
            {
                sourceTexts = Resources.Load<TextAsset>("Texts/" + sLanguage);
            }
            else
            {
                sourceTexts = Resources.Load<TextAsset>("Texts/English");
            }

            // Falls back to English when the language file is missing from Resources, so a branch
            // such as "Texts/Polish" without an asset still gets text instead of a null asset.
            if (!sourceTexts || sourceTexts == null)
            {
                sourceTexts = Resources.Load<TextAsset>("Texts/English");
            }

            // "\n"[0] is the newline char, so each line of the file becomes one entry; a trailing
            // newline yields an empty last entry.
            actualText = sourceTexts.text.Split("\n"[0]);
        }
    }

    /// <summary>
    /// Sets the loaded font on every Text component of the objects Helpers.FindAll returns for
    /// "Text", skipping objects without one; it only reaches objects present at the time of the
    /// call.
    /// </summary>
    public static void SetKyrillicFont()
    {
        Font kfont = Resources.Load<Font>("Texts/v_CCZoinks");
        GameObject[] go = Helpers.FindAll("Text");

        foreach (var item in go)
        {
            if (item.GetComponent<Text>())
            {
                item.GetComponent<Text>().font = kfont;
            }
        }
    }

    void Start()
    {
       
    }

    /// <summary>
    /// Returns the RU font for Russian or Ukrainian and the EN font otherwise, loading from
    /// Resources/Texts whenever RU is still unset.
    /// </summary>
    public static Font DefineTextFont()
    {
        if (!RU)
        {
            if (sLanguage == "Russian" || sLanguage == "Ukrainian")
            {
                RU = Resources.Load<Font>("Texts/RU");
            }
            else
            {
                EN = Resources.Load<Font>("Texts/EN");
            }
        }
        if (sLanguage == "Russian" || sLanguage == "Ukrainian")
        {
            return RU;
        }
        else
        {
            return EN;
        }
    }

    /// <summary>
    /// Finds a sprite by name among all sprites under the Resources path _spriteName, after
    /// appending "RU" or "UA" to the wanted name; "Play" in Russian is looked up as "PlayRU". If no
    /// sprite matches, IndexOf returns -1 and the indexing throws IndexOutOfRangeException.
    /// </summary>
    public static Sprite GetSprite(string _spriteName, string _textureName)
    {
        if (sLanguage == "Russian")
        {
            _textureName += "RU";
        }
        else if (sLanguage == "Ukrainian")
        {
            _textureName += "UA";
        }
        Sprite[] sprites = Resources.LoadAll<Sprite>(_spriteName);
        string[] idx = new string[sprites.Length];
        for (int i = 0; i < idx.Length; i++)
        {
            idx[i] = sprites[i].name;
        }

        return sprites[System.Array.IndexOf(idx, _textureName)];
    }

    /// <summary>
    /// Maps a message to its line in actualText, turning the marker "joj" into a line break only
    /// for the messages that use it; any other value returns "none".
    /// </summary>
    public static string Translate(TextMessage _tm)
    {
        switch (_tm)
        {
            case TextMessage.crystalTask:
                return actualText[0];

            case TextMessage.crystalCommentLeft:
                return actualText[1].Replace("joj", "\n");

            case TextMessage.noInternet:
                return actualText[2].Replace("joj", "\n");

            case TextMessage.crystallWaits:
                return actualText[3].Replace("joj", "\n");

            case TextMessage.Play10min:
                return actualText[4].Replace("joj", "\n");

            case TextMessage.left:
                return actualText[5];

            case TextMessage.min:
                return actualText[6];

            case TextMessage.TaskCompleted:
                return actualText[7];

            case TextMessage.taskTimePlayCompletedText:
                return actualText[8];

            case TextMessage.play20Games:
                return actualText[9];

            case TextMessage.gamesToPlayLeft:
                return actualText[10];

            case TextMessage.taskCompletedCountPlay:
                return actualText[11];

            case TextMessage.taskDayPlay_play5daysAndGetBonus:
                return actualText[12];

            case TextMessage.taskDayPlay_DaysLeft:
                return actualText[13];

            case TextMessage.taskDayPlay_TaskCompleted:
                return actualText[14];

            case TextMessage.taskCrystalFound:
                return actualText[15];

            case TextMessage.crystalsHave:
                return actualText[16];

            case TextMessage.crystalsNeed:
                return actualText[17];

            case TextMessage.notEnoughMoney:
                return actualText[18];

            case TextMessage.notEnoughCrystals:
                return actualText[19];

            case TextMessage.price:
                return actualText[20];

            case TextMessage.GetFree:
                return actualText[21];

            case TextMessage.collect100Keys:
                return actualText[22];

            case TextMessage.keysHave:
                return actualText[23].Replace("joj", "\n");

            case TextMessage.of:
                return actualText[24];

            case TextMessage.TaskFreePony:
                return actualText[25];

            case TextMessage.Attention:
                return actualText[26].Replace("joj", "\n");

            default:
                return "none";
        }
    }


}
