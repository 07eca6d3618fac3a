/*
 * One instrument button: it shows the instrument's name, styles itself by whether that instrument
 * is selected, and on click passes the instrument to OnSelected subscribers.
 */
using UnityEngine;
using Bandmate.Core.Enum;
using Bandmate.Core.Entities;
using UnityEngine.UI;

public class InstrumentBehaviour : MonoBehaviour {

    public delegate void SelectedHandler(Instrument selectedInstrument);
    public event SelectedHandler OnSelected;

    public Text InstrumentText;
    public Image ButtonImage;

    private Instrument _instrument;
    
    public void SetInstrument(Instrument instrument)
    {
        _instrument = instrument;
        Init();
    }

    public void OnSelect()
    {
        if(OnSelected != null)
        {
            OnSelected(_instrument);
        }
    }

    private void Init()
    {
        InstrumentText.text = _instrument.Name;
        // Set the alpha to 0 so we can see the background image
        Color buttonImageColour = ButtonImage.color;
        buttonImageColour.a = 0;

        // A selected instrument gets white text and keeps its button image; any other gets the
        // zero-alpha colour.
        if (_instrument.Selected)
        {
            InstrumentText.color = Color.white;
        }
        else
        {
            ButtonImage.color = buttonImageColour;
        }
    }

    void Start()
    {
        // SetInstrument may already have run Init; this covers an instrument set earlier, and the
        // null check stops _instrument.Name from throwing.
        if (_instrument != null)
            Init();
    }
}
