/// <summary>
/// Paint colours; each matches a colour button named Btn_&lt;Colour&gt;Color.
/// </summary>
public enum EnumCarColors { White, Red, Black, Blue, Green, LightBlue, Yellow }
