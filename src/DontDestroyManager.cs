/*
 * Keeps one object alive across scene loads that holds retry and stage state plus two ad-number
 * tables. On start it parses the two strings stored in PlayerPrefs into dictionaries. When the
 * device has a network, it downloads fresh copies, stores any that differ and parses them again. A
 * static flag decides which instance survives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class DontDestroyManager : SingletonMonoBehaviour<DontDestroyManager> {

    // サーバーパス
    public static string MivanixServerPath = "https://www.game-host.example/whitetrip/";

    // 広告周り
    public const string AD_INTERS = "AD_INTERS";
    public const string AD_VIDEO = "AD_VIDEO";

    // DontDestroyで生成されるのは、１度だけ
    private static bool created = false;

    // リトライで開始したかどうか
    [ReadOnly]
    public bool isRetry;

    // 前にプレイしたことのあるステージ番号
    [ReadOnly]
    public int lastStageNo;

    [ReadOnly]
    public string price;

    [Header("広告データ")]
    public Dictionary<string, int> adIntersDic;
    public Dictionary<string, int> adVideoDic;

    /// <summary>
    /// The static flag outlives scene loads, so only the first instance becomes persistent and
    /// keeps its fields; any later copy loaded with a scene destroys itself.
    /// </summary>
    void Awake() {

        // 生成されていなかったら、DontDestroyOnLoadをAwakeのみで実行
        if (created) {

            // 既に生成済みなので、自身を削除
            Destroy(this.gameObject);

            Debug.Log("DontDestroyOnLoadのAwake(前シーンからのデータ保持)");
        } else {

            // 生成済みフラグを立てて、
            created = true;

            // DontDestroyへ
            DontDestroyOnLoad(this.gameObject);

            Debug.Log("DontDestroyOnLoadのAwake(初回、データを取得)");
        }

    }

    void Start() {

        // 初期化(アプリを起動したとき、１度だけ実行)
        CheckAdNum();
    }

    /// <summary>
    /// Parsing the stored strings first fills the dictionaries even when offline or before the
    /// downloads finish.
    /// </summary>
    void CheckAdNum() {

        // ローカルに保存されているデータを文字列でとってくる
        // => ディクショナリに変換
        ConvertDictionary(AD_INTERS);
        ConvertDictionary(AD_VIDEO);

        // オンライン時のみ実行
        // ⇒ 広告取得
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            Debug.Log("広告取得（オンライン）");

            // サーバーから「text」をおろしてくる
            // ⇒ ローカルに保存されているデータと比較
            // ⇒ 異なれば、ローカルを更新
            StartCoroutine(CheckAdNumCoroutine("inters", AD_INTERS));
            // Both downloads run at the same time and may finish in either order; each touches
            // only its own key and dictionary.
            StartCoroutine(CheckAdNumCoroutine("video", AD_VIDEO));

        }
    }

    IEnumerator CheckAdNumCoroutine(string _fileName, string _key) {

        // The request address is the server path plus "admin/" plus the file name, for example
        // ".../admin/inters".
        using (WWW www = new WWW(MivanixServerPath + "admin/" + _fileName)) {
            yield return www;

            // On a download error nothing is stored, so the values parsed at startup stay in use.
            if (www.error == null) {

                // はじめて起動するとき、ローカルにデータがないので
                // サーバーから取得する
                if (!PlayerPrefs.HasKey(_key)) {

                    // ローカルを更新
                    PlayerPrefs.SetString(_key, www.text);
                    Debug.Log("初回、広告番号をネットから取得" + www.text);

                    // コンバート
                    ConvertDictionary(_key);

                    // ダウンロードしたファイルとローカルのファイルが異なるので、上記更新
                } else if (www.text != PlayerPrefs.GetString(_key)) {

                    // ローカルを更新
                    PlayerPrefs.SetString(_key, www.text);
                    Debug.Log("広告番号を更新" + www.text);

                    // コンバート
                    ConvertDictionary(_key);

                    // ダウンロードしたファイルとローカルのファイルが同じだったら、何もしない
                } else {
                    Debug.Log("広告番号に変更がないため、何もしない" + www.text);
                }
            }
        }
    }

    // ローカルに保存されているデータを文字列でとってくる
    // => ディクショナリに変換
    void ConvertDictionary(string _key) {

        // ローカルのデータを文字列で取得
        string keyString = PlayerPrefs.GetString(_key);

        // 最低でも2つ以上のデータでないとディクショナリに変換できないので
        string[] stringArray = keyString.Split("|"[0]);
        // For example, "a:3|b:5" splits into two entries and gives {a:3, b:5}. A single entry or
        // an empty string gives length 1, so it is skipped and the earlier dictionary is kept,
        // which may still be null.
        if (stringArray.Length >= 2) {

            // 変数定義 - ディクショナリ
            Dictionary<string, int> intDic = new Dictionary<string, int>();

            // ループ生成
            for (int i = 0; i < stringArray.Length; i++) {

                // キーと値を分割
                string key = stringArray[i].Split(":"[0])[0];
                // Each entry must hold a colon followed by an integer, or this line throws; a
                // repeated key makes Add throw.
                int value = int.Parse(stringArray[i].Split(":"[0])[1]);

                // ディクショナリへ格納
                intDic.Add(key, value);
            }

            // 保存
            switch (_key) {
                // Only the two ad keys are matched; a table parsed under any other key is dropped.
                case AD_INTERS:
                    adIntersDic = intDic;
                    break;

                case AD_VIDEO:
                    adVideoDic = intDic;
                    break;
            }
        }
    }
}
