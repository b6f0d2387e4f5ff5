/// <summary>
/// The canvas layers, from the bottom up.
/// </summary>
public enum E_UI_Layer
{
    Bot,
    Mid,
    Top,
    System,
}
