/*
 * Rebuilds the instrument grid each time the panel is enabled, with pitch listening switched off.
 * Picking an instrument stores it as selected, limits pitch detection to its frequency range,
 * raises OnInstrumentSelectionClosed and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Bandmate.Core.Client;
using Bandmate.Core.Entities;
using System.Collections.Generic;

public class InstrumentSelectionManager : MonoBehaviour {

    public delegate void InstrumentSelectionClosedHandler();
    public event InstrumentSelectionClosedHandler OnInstrumentSelectionClosed;

    public Transform InstrumentGrid;
    public GameObject InstrumentPrefab;

    void PopulateInstrumentGrid()
    {
        // Children are copied into a list first, so the loop over the transform finishes before
        // anything is destroyed.
        List<GameObject> gridChildren = new List<GameObject>();

        // Add all children to list
        foreach (Transform child in InstrumentGrid.transform)
        {
            gridChildren.Add(child.gameObject);
        }

        // Then destroy all children
        gridChildren.ForEach(child => Destroy(child));

        foreach (Instrument instrument in Instruments.GetAllInstruments())
        {
            GameObject instance = (GameObject)Instantiate(InstrumentPrefab);
            instance.transform.SetParent(InstrumentGrid, false);

            InstrumentBehaviour instrumentBehaviour = instance.GetComponent<InstrumentBehaviour>();
            instrumentBehaviour.SetInstrument(instrument);
            // Every new button feeds OnInstrumentSelected; the old buttons are destroyed rather
            // than unsubscribed.
            instrumentBehaviour.OnSelected += OnInstrumentSelected;
        }
    }

    void OnInstrumentSelected(Instrument selectedInstrument)
    {
        Instruments.SelectedInstrument = selectedInstrument;
        PitchDetection.SetFrequencyCaps(selectedInstrument.MinFrequency, selectedInstrument.MaxFrequency);
        CloseInstrumentSelector();
    }

    public void CloseInstrumentSelector()
    {
        if(OnInstrumentSelectionClosed != null)
        {
            OnInstrumentSelectionClosed();
        }
        // The event fires before deactivation, so handlers run while the panel is still active.
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        PitchDetection.ListeningEnabled = false;
        PopulateInstrumentGrid();
    }
}
