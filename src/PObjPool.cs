using System;
using System.Collections.Generic;

/// <summary>
/// 객체풀
/// Init makes initCount items with the maker; Pop hands out a kept item, making addCount more when
/// none is left; Push takes an item back.
/// </summary>
public class PObjPool<T>
{
    private Func<T> mMaker;
    private int mAddCount;
    private Stack<T> mItems = new Stack<T>();

    public void Init(Func<T> _maker, int _initCount, int _addCount)
    {
        mMaker = _maker;
        mAddCount = _addCount < 1 ? 1 : _addCount;
        Make(_initCount);
    }

    private void Make(int _count)
    {
        for (int i = 0; i < _count; i++)
        {
            mItems.Push(mMaker());
        }
    }

    public T Pop()
    {
        if (mItems.Count == 0)
        {
            Make(mAddCount);
        }
        return mItems.Pop();
    }

    public void Push(T _item)
    {
        mItems.Push(_item);
    }
}
