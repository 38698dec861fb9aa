/*
 * Shows a loading panel while two separate loads finish, and writes the result of each load into
 * one text field. OnEnable shows the panel and subscribes to both loaders, and OnDisable
 * unsubscribes from them. OnAdsLoad and OnLoad each set their own flag and hide the panel only if
 * the other flag is already set, so the panel stays up until whichever load reports last. OnLoad
 * ignores books other than bookId, then lists each row of that book's "characters" sheet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BalanceLoadTest : MonoBehaviour {

    [SerializeField] private GameObject loadingPanel;
    [SerializeField] private Text charText;
    /// <summary>
    /// Only load callbacks whose id equals this value are handled, and the same value names the
    /// book the sheet is read from.
    /// </summary>
    [SerializeField] private string bookId;

    [System.Serializable]
    public class CharInfo {
        public string name;
        public int age;
        public float health;
    }

    /// <summary>
    /// The flags are set once and never cleared here; Restart reloads scene 0, which creates the
    /// component again with both flags false.
    /// </summary>
    private bool adsLoaded = false;
    private bool balanceLoaded = false;
    // Use this for initialization
    void Start() {
        charText.text = "Загрузка данных..\n";
    }

    private void OnEnable() {
        loadingPanel.SetActive(true);
        // The listeners are registered in OnEnable and removed in OnDisable so a disabled screen
        // gets no callbacks.
        MbWuYt782321ln2486cHBlHr.AddOnLoadListener(OnAdsLoad);
        oJexqTuf402jNad2498Loc4157wWVgSrKJeHl.AddOnLoadListener(OnLoad);
    }

    private void OnDisable() {
        MbWuYt782321ln2486cHBlHr.RemoveOnLoadListener(OnAdsLoad);
        oJexqTuf402jNad2498Loc4157wWVgSrKJeHl.RemoveOnLoadListener(OnLoad);
    }

    private void OnAdsLoad(bool ok) {
        charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" :
            "Не загружены данные по Crosspromo и Youtube\n";
        adsLoaded = true;
        if (balanceLoaded) {
            loadingPanel.SetActive(false);
        }
    }

    private void OnLoad(string id, bool success) {
        if (id == bookId) {
            // A null result selects the no-data messages below, while success only chooses between
            // the cloud wording and the file wording.
            var balance = oJexqTuf402jNad2498Loc4157wWVgSrKJeHl.ReadSheet<CharInfo>(bookId, "characters");

            if (balance != null) {
                charText.text += success ? "Облако доступно\nЗагружены данные из <b>облака</b>\n" :
                    "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n";

                for (int i = 0; i < balance.Length; i++) {
                    charText.text += i + " - " + balance[i].name + " (" + balance[i].age + ") " +
                        "<color=red>" + balance[i].health + "</color>\n";
                }
            } else {
                charText.text += success ? "Облако доступно\nДанных нет\n" :
                    "<color=red>Облако недоступно</color>\nДанных в файле нет\n";
            }
            balanceLoaded = true;
            if (adsLoaded) {
                loadingPanel.SetActive(false);
            }
        }

    }

    public void Restart() {
        // The panel is shown before the reload so it covers the screen while scene 0 loads.
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(0);
    }

    public void Reward() {
        charText.text = "Reward\n";
    }

}
