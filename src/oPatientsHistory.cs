/*
 * Holds free-text answers about health, social history, symptoms, drugs and daily activities,
 * keyed by two integers, as a serializable object. Each property passes straight through to a
 * private field with no checks, so text of any length, empty or null, is stored as given.
 */
using System;

/// <summary>
/// Serialization stores the private fields by name, so their names are part of the stored form.
/// </summary>
[Serializable]
public class oPatientsHistory
{
    /// <summary>
    /// Both identifiers default to 0, which is also what a caller sees if the object was never
    /// filled.
    /// </summary>
    private int _primaryID = 0;
    private int _patientID = 0;
    /// <summary>
    /// Every text field starts as string.Empty, so a new instance reads as all-blank answers;
    /// nothing records which answers were actually supplied, so an empty answer and an unanswered
    /// question look the same.
    /// </summary>
    private string _healthJobs = string.Empty;
    private string _healthSpecifiedConditions = string.Empty;
    private string _healthSeriousConditions = string.Empty;
    private string _healthFamilyConditions = string.Empty;
    private string _healthTreated = string.Empty;
    private string _healthHereditaryConditions = string.Empty;
    private string _healthPastCurrentConditions = string.Empty;
    private string _socialPastCurrentActivities = string.Empty;
    private string _generalSymptoms = string.Empty;
    private string _childTraumaticEvent = string.Empty;
    private string _drugsTaken = string.Empty;
    private string _dailyLivingActivities = string.Empty;
    public int primaryID { get { return _primaryID; } set { _primaryID = value; } }
    public int patientID { get { return _patientID; } set { _patientID = value; } }
    public string healthJobs { get { return _healthJobs; } set { _healthJobs = value; } }
    public string healthSpecifiedConditions { get { return _healthSpecifiedConditions; } set { _healthSpecifiedConditions = value; } }
    public string healthSeriousConditions { get { return _healthSeriousConditions; } set { _healthSeriousConditions = value; } }
    public string healthFamilyConditions { get { return _healthFamilyConditions; } set { _healthFamilyConditions = value; } }
    public string healthTreated { get { return _healthTreated; } set { _healthTreated = value; } }
    public string healthHereditaryConditions { get { return _healthHereditaryConditions; } set { _healthHereditaryConditions = value; } }
    public string healthPastCurrentConditions { get { return _healthPastCurrentConditions; } set { _healthPastCurrentConditions = value; } }
    public string socialPastCurrentActivities { get { return _socialPastCurrentActivities; } set { _socialPastCurrentActivities = value; } }
    public string generalSymptoms { get { return _generalSymptoms; } set { _generalSymptoms = value; } }
    public string childTraumaticEvent { get { return _childTraumaticEvent; } set { _childTraumaticEvent = value; } }
    public string drugsTaken { get { return _drugsTaken; } set { _drugsTaken = value; } }
    public string dailyLivingActivities { get { return _dailyLivingActivities; } set { _dailyLivingActivities = value; } }
}
