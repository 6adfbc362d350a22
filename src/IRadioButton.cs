/// <summary>
/// Radio button contract: a settable on/off Value and a settable name.
/// </summary>
public interface IRadioButton
{
    bool Value { get; set; }
    string name { get; set; }
}
