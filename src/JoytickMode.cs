/// <summary>
/// Joystick modes, stored as their int in the Joytick pref.
/// </summary>
public enum JoytickMode
{
    Static,
    Dynamic1,
    Dynamic2,
    Dynamic3
}
