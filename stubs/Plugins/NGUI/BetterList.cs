// Stands in for NGUI's BetterList<T>: a growable list whose backing array and count are open to callers.
using System;
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	void Grow()
	{
		int capacity = (buffer == null) ? 8 : buffer.Length * 2;
		T[] grown = new T[capacity];
		if (buffer != null && size > 0) Array.Copy(buffer, grown, size);
		buffer = grown;
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		buffer[size++] = item;
	}

	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		if (index < 0 || index >= size) { Add(item); return; }
		Array.Copy(buffer, index, buffer, index + 1, size - index);
		buffer[index] = item;
		++size;
	}

	public bool Contains(T item)
	{
		return IndexOf(item) >= 0;
	}

	public int IndexOf(T item)
	{
		if (buffer == null) return -1;
		return Array.IndexOf(buffer, item, 0, size);
	}

	public bool Remove(T item)
	{
		int index = IndexOf(item);
		if (index < 0) return false;
		RemoveAt(index);
		return true;
	}

	public void RemoveAt(int index)
	{
		if (buffer == null || index < 0 || index >= size) return;
		--size;
		if (index < size) Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	/// <summary>Empties the list but keeps the array for reuse.</summary>
	public void Clear()
	{
		if (buffer != null) Array.Clear(buffer, 0, buffer.Length);
		size = 0;
	}

	/// <summary>Empties the list and drops the array.</summary>
	public void Release()
	{
		size = 0;
		buffer = null;
	}

	public T[] ToArray()
	{
		// Returns a new array holding the first size items. NGUI's BetterList instead trims its
		// own buffer and returns that same array, so writes to the result change the list in NGUI
		// but not here.
		T[] result = new T[size];
		if (size > 0) Array.Copy(buffer, result, size);
		return result;
	}

	public delegate int CompareFunc(T left, T right);

	public void Sort(CompareFunc comparer)
	{
		if (size < 2) return;
		// Stable insertion sort, so equal items keep their order.
		for (int i = 1; i < size; ++i)
		{
			T item = buffer[i];
			int j = i - 1;
			while (j >= 0 && comparer(buffer[j], item) > 0)
			{
				buffer[j + 1] = buffer[j];
				--j;
			}
			buffer[j + 1] = item;
		}
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
