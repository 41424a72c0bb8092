/// <summary>
/// The schools a night can be played on; NightController sets it from the "SelectedMap" pref.
/// </summary>
public enum NightShiftMaps
{
    ClassicSchool,
    DemoSchool,
    PlusSchool
}
