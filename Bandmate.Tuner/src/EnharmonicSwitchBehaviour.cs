/*
 * A two-state sharp/flat toggle: each click flips the stored enharmonic, redraws the sharp, flat
 * and switch images, and then raises OnEnharmonicChanged with the new value. Setting Enharmonic
 * from code redraws the images but does not raise the event.
 */
using UnityEngine;
using Bandmate.Core.Client;
using Bandmate.Core.Enum;
using UnityEngine.UI;

public class EnharmonicSwitchBehaviour : MonoBehaviour {

    public RawImage SharpRawImage; // Sharp
    public RawImage FlatRawImage; // Flat (b)
    public RawImage SwitchRawImage;

    /// <summary>
    /// Starts as Flat, so the first click switches to Sharp.
    /// </summary>
    private EnharmonicTypes _enharmonic = EnharmonicTypes.Flat;

    public delegate void EnharmonicSwichHandler(EnharmonicTypes newEnharmonic);
    public event EnharmonicSwichHandler OnEnharmonicChanged;

    public EnharmonicTypes Enharmonic
    {
        get
        {
            return _enharmonic;
        }
        set
        {
            _enharmonic = value;
            UpdateUI();
        }
    }

    private void UpdateUI()
    {
        SharpRawImage.texture = Bandmate.Core.Client.Graphics.GetEnharmonicSymbol(EnharmonicTypes.Sharp, Enharmonic == EnharmonicTypes.Sharp);
        FlatRawImage.texture = Bandmate.Core.Client.Graphics.GetEnharmonicSymbol(EnharmonicTypes.Flat, Enharmonic == EnharmonicTypes.Flat);
        // The switch texture is asked for with true when Flat is chosen, so its drawn position
        // follows the flat side.
        SwitchRawImage.texture = Bandmate.Core.Client.Graphics.GetVerticalSwitchTexture(Enharmonic == EnharmonicTypes.Flat);
    }

    public void OnClick()
    {
        if(Enharmonic == EnharmonicTypes.Flat)
        {
            Enharmonic = EnharmonicTypes.Sharp;
        }
        else
        {
            Enharmonic = EnharmonicTypes.Flat;
        }

        if (OnEnharmonicChanged != null)
        {
            OnEnharmonicChanged(Enharmonic);
        }
    }

    /// <summary>
    /// Redraws on each enable so the images show the current value, including the Flat default
    /// before any click.
    /// </summary>
    public void OnEnable()
    {
        UpdateUI();
    }
}
