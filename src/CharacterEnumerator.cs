/*
 * Steps through a List<Character> by index for non-generic foreach. It keeps the caller's list
 * reference, so changes to that list show through during enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;

//-----------------------------------------------------
// class CharacterEnumerator

public class CharacterEnumerator : IEnumerator {

	//-------------------------------------------------
	// field

	private List<Character> characters;
	/// <summary>
	/// -1 places the cursor before the first element, which the first MoveNext reaches.
	/// </summary>
	private int index = -1;

	//-------------------------------------------------
	// constructor

	public CharacterEnumerator(List<Character> list)
	{
		characters = list;
	}

	//-------------------------------------------------
	// IEnumerator implementation

	object IEnumerator.Current
	{
		get { return Current; }
	}

	public bool MoveNext ()
	{
		index ++;
		return index < characters.Count;
	}

	public void Reset ()
	{
		index = -1;
	}

	//-------------------------------------------------
	// property

	public Character Current
	{
		get
		{
			try
			{
				// Reading Current before MoveNext or past the end turns the index error into
				// InvalidOperationException.
				return characters[index];
			}
			catch (ArgumentOutOfRangeException)
			{
				throw new InvalidOperationException ();
			}
		}
	}
}
