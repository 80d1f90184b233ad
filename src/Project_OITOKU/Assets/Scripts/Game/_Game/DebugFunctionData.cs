/// <summary>
/// デバッグ機能１つ分(説明と実行する処理)
/// </summary>
public class DebugFunctionData
{
    public string description;
    /// <summary>
    /// DebugFunctionListCreator passes this to the button's view observer through Init, together
    /// with description.
    /// </summary>
    public System.Action execute;

    public DebugFunctionData(string aDescription, System.Action aExecute)
    {
        description = aDescription;
        execute = aExecute;
    }
}
