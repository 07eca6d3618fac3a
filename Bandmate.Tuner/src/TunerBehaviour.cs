using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cents gauge: shows the signed offset of the note shown, and nothing after Reset.
/// </summary>
public class TunerBehaviour : MonoBehaviour {

    public Text CentsText;

    private int _cents;

    public int Cents
    {
        get
        {
            return _cents;
        }
        set
        {
            _cents = value;
            CentsText.text = value.ToString("+0;-0;0");
        }
    }

    public void Reset()
    {
        CentsText.text = string.Empty;
    }
}
