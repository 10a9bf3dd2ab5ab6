/*
 * Keeps five currency balances as longs behind public properties. Each setter stores the value and
 * then raises RefreshAction, so a listener can redraw after every write, even one that leaves the
 * amount unchanged. MoneyIsEnough checks a balance against a cost without changing it.
 */
using System;

public class CurrencyLogic
{
    public Action RefreshAction;

    public long m_Wood
    {
        get { return Wood; }
        set
        {
            Wood = value;
            Refresh();
        }
    }

    public long m_Ore
    {
        get { return Ore; }
        set
        {
            Ore = value;
            Refresh();
        }
    }

    public long m_SpiritOfJade
    {
        get { return SpiritOfJade; }
        set
        {
            SpiritOfJade = value;
            Refresh();
        }
    }

    public long m_Acer
    {
        get { return Acer; }
        set
        {
            Acer = value;
            Refresh();
        }
    }

    public long m_Copper
    {
        get { return Copper; }
        set
        {
            Copper = value;
            Refresh();
        }
    }

    /// <summary>
    /// The null check covers the case where nothing has subscribed to RefreshAction yet.
    /// </summary>
    private void Refresh()
    {
        if (RefreshAction != null)
        {
            RefreshAction();
        }
    }
    private long Wood;
    private long Ore;
    private long SpiritOfJade;
    private long Acer;
    private long Copper;
    /// <summary>
    /// True when the balance equals or exceeds the cost: Copper 100 with Count 100 gives true, and
    /// with Count 101 gives false. Any type without a case gives false.
    /// </summary>
    public bool MoneyIsEnough(eCurrencyType type, int Count)
    {
        switch (type)
        {
            case eCurrencyType.Acer:
                return Acer >= Count;
            case eCurrencyType.Copper:
                return Copper >= Count;
            case eCurrencyType.Ore:
                return Ore >= Count;
            case eCurrencyType.SpiritOfJade:
                return SpiritOfJade >= Count;
            case eCurrencyType.Wood:
                return Wood >= Count;
            default:
                return false;
        }
    }
}
