/*
 * Holds symptom notes for one surface item: symptoms, drugs taken and traumatic events, each as
 * one free-text string.
 */
using System;

[Serializable]
public class oMedicalPatientSymptom
{
    private int _recId = 0;
    private int _surfaceItemId = 0;
    private string _symptoms = string.Empty;
    /// <summary>
    /// drugsTaken is a single string, so any list of drugs inside it is formatted by callers; the
    /// class neither splits nor checks it.
    /// </summary>
    private string _drugsTaken = string.Empty;
    private string _traumaticEvents = string.Empty;

    public oMedicalPatientSymptom() { }

    public int recId
    {
        get { return _recId; }
        set { _recId = value; }
    }

    public int surfaceItemId
    {
        get { return _surfaceItemId; }
        set { _surfaceItemId = value; }
    }

    public string symptoms
    {
        get { return _symptoms; }
        set { _symptoms = value; }
    }

    public string drugsTaken
    {
        get { return _drugsTaken; }
        set { _drugsTaken = value; }
    }

    public string traumaticEvents
    {
        get { return _traumaticEvents; }
        set { _traumaticEvents = value; }
    }
}
