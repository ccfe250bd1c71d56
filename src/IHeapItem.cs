/*
 * Items compare to other T values and carry a settable heap index.
 */
using System;

public interface IHeapItem<T> : IComparable<T> {
	int HeapIndex
	{
		get;
		set;
	}
}
