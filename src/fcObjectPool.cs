/*
 * Stack-based pool in which Create reuses the most recently returned item or builds a new one, and
 * Destroy hands an item back for reuse.
 */
using System.Collections.Generic;

public class fcObjectPool<T> where T : class, new()
{
	Stack<T> _free = new Stack<T>();

	public T Create()
	{
		if (_free.Count > 0)
			return _free.Pop();

		T item = new T();
		// OnCreate runs only for newly built items, not for ones popped from the stack.
		OnCreate(item);
		return item;
	}

	public void Destroy(T item)
	{
		if (item == null)
			return;

		OnDestroy(item);
		_free.Push(item);
	}

	public void Clear()
	{
		// Drops the pooled items without calling OnDestroy again; items already handed out are not
		// touched.
		_free.Clear();
	}

	protected virtual void OnCreate(T item)
	{
	}

	protected virtual void OnDestroy(T item)
	{
	}
}
