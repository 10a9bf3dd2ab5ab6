/// <summary>
/// Declares callback signatures for window exit and FSM state changes, plus enums for condition
/// comparisons and parameter types.
/// </summary>
public delegate void ExitedDeleget(WindowBase exitWindow);

public enum FSMConditionType
{
    Equal,
    NotEqual,
    Greate,
    GreateEqual,
    Less,
    LessEqual
}

public delegate void FSMStateChanged();

public delegate void FSMStateTransitionEvent(string endStateName, string startStateName);

public enum FSMValueType
{
    Int,
    Bool,
    Float
}
