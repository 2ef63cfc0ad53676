/*
 * Logs the text of the InputField on the same GameObject when InputLogger is called, then clears
 * and refocuses the field. Start does the same reset, so the field begins empty and focused.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputManager : MonoBehaviour
{
    // inputスクリプト
    private InputField inputField;

    private void Start()
    {
        // 挿入してるコンポーネントの情報を取得
        inputField = GetComponent<InputField>();
        // 初期化
        InitInputField();
    }

    // 文字列をコンソールに表示する
    public void InputLogger()
    {
        // 入力されたテキスト
        string inputStr = inputField.text;

        //コンソールに入力テキストを表示
        Debug.Log(inputStr);

        InitInputField();
    }
    /// <summary>
    /// inputFieldの初期化
    /// </summary>
    private void InitInputField()
    {
        // テキストの初期化
        inputField.text = "";

        // フォーカスを当てる
        inputField.ActivateInputField();
    }
}
