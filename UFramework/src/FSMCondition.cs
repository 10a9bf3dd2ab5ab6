/*
 * Tests named state-machine parameters against stored values. Each FSMCondition holds a key, a
 * comparison, a value type and a boxed value; IsConform converts both the input and the stored
 * value to that type and compares them. FSMConditionGroup gathers conditions through typed Add
 * overloads, where each overload fixes the value type from its argument. A parameterless Add only
 * marks the group as waiting for its state to end.
 */
using System.Collections.Generic;

/// <summary>
/// 条件
/// </summary>
public class FSMCondition
{
    /// <summary>
    /// 比较类型
    /// </summary>
	public FSMConditionType compare;

    /// <summary>
    /// 参数名称
    /// </summary>
	public string key;

    /// <summary>
    /// 参数类型
    /// </summary>
    public FSMValueType valueType;

    /// <summary>
    /// 参数数值
    /// </summary>
	public object value;

    // ----- 方法 -----

    /// <summary>
    /// 输入数值是否符合条件
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public bool IsConform(object input)
    {
		// A value type other than the three listed returns false instead of throwing.
		switch (valueType) {
		case FSMValueType.Bool:
			return IsConform_Bool (input);
		case FSMValueType.Int:
			return IsConform_Int (input);
		case FSMValueType.Float:
			return IsConform_Float (input);
		}
		return false;
    }

    private bool IsConform_Int(object input)
    {
		// Both sides go through Convert, so a float input is rounded to the nearest integer, and
		// halves go to the even neighbour: 2.5 becomes 2 and 3.5 becomes 4. A null converts to 0.
		var _input = System.Convert.ToInt32(input);
		var _value = System.Convert.ToInt32(value);
        switch (compare)
		{
		case FSMConditionType.Equal:
			if (_input == _value)
			{
				return true;
			}
			return false;
		case FSMConditionType.NotEqual:
            if (_input != _value)
            {
                return true;
            }
            return false;
		case FSMConditionType.Greate:
			if (_input > _value)
            {
                return true;
            }
            return false;
		case FSMConditionType.GreateEqual:
			if (_input >= _value)
			{
				return true;
			}
			return false;
		case FSMConditionType.Less:
			if (_input < _value)
			{
				return true;
			}
			return false;
		case FSMConditionType.LessEqual:
			if (_input <= _value)
			{
				return true;
			}
			return false;
        }
        return false;
    }

	private bool IsConform_Float(object input)
	{
		// Int or double inputs are converted to float before the comparison, and Equal compares
		// the converted values exactly.
		var _input = System.Convert.ToSingle(input);
		var _value = System.Convert.ToSingle(value);
		// Floats handle Equal, NotEqual, Greate, GreateEqual, Less and LessEqual; any other
		// comparison falls through to the final return false.
		switch (compare)
		{
		case FSMConditionType.Equal:
			if (_input == _value)
			{
				return true;
			}
			return false;
		case FSMConditionType.NotEqual:
			if (_input != _value)
			{
				return true;
			}
			return false;
		case FSMConditionType.Greate:
			if (_input > _value)
			{
				return true;
			}
			return false;
		case FSMConditionType.Less:
			if (_input < _value)
			{
				return true;
			}
			return false;
		case FSMConditionType.GreateEqual:
			if (_input >= _value)
			{
				return true;
			}
			return false;
		case FSMConditionType.LessEqual:
			if (_input <= _value)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	private bool IsConform_Bool(object input)
	{
		// Convert.ToBoolean treats any nonzero number as true and null as false. Only Equal and
		// NotEqual produce a result; any other comparison returns false.
		var _input = System.Convert.ToBoolean(input);
		var _value = System.Convert.ToBoolean(value);
		switch (compare)
		{
		case FSMConditionType.Equal:
			if (_input == _value)
			{
				return true;
			}
			return false;
		case FSMConditionType.NotEqual:
			if (_input != _value)
			{
				return true;
			}
			return false;
		}
		return false;
	}
}

/// <summary>
/// 条件组
/// </summary>
public class FSMConditionGroup
{
    /// <summary>
    /// 是否有计时结束条件
    /// </summary>
    public bool hasTimeoutCondition = false;

    /// <summary>
    /// 具体条件们
    /// </summary>
    public List<FSMCondition> conditions = new List<FSMCondition>();

    // ------ 方法 ------

    /// <summary>
    /// 添加一条条件
    /// </summary>
    /// <param name="conditionKey">条件参数名称</param>
    /// <param name="conditionValue">条件比较数值</param>
    /// <param name="conditionType">条件比较类型</param>
    public void Add(FSMConditionType conditionType, string conditionKey, int conditionValue)
    {
        AddObj(conditionType, conditionKey, conditionValue, FSMValueType.Int);
    }
	public void Add(FSMConditionType conditionType, string conditionKey, float conditionValue)
	{
        AddObj(conditionType, conditionKey, conditionValue, FSMValueType.Float);
	}
	public void Add(FSMConditionType conditionType, string conditionKey, bool conditionValue)
	{
        AddObj(conditionType, conditionKey, conditionValue, FSMValueType.Bool);
	}
	/// <summary>
	/// This adds no condition. Instead, the group waits until the current state's IsEnded is set
	/// before its conditions are checked, and a group holding only this mark still passes the
	/// AddTransition check.
	/// </summary>
	public void Add()
	{
		hasTimeoutCondition = true;
	}

    /// <summary>
    /// The value is stored boxed, together with the type chosen by the overload, and IsConform
    /// later switches on that type. When transitions are reviewed, all conditions in one group must
    /// hold.
    /// </summary>
    private void AddObj(FSMConditionType conditionType, string conditionKey, object conditionValue, FSMValueType valueType)
    {
        FSMCondition condition = new FSMCondition();
        condition.key = conditionKey;
        condition.compare = conditionType;
        condition.value = conditionValue;
        condition.valueType = valueType;
        // 添加条件
        conditions.Add(condition);
    }
}
