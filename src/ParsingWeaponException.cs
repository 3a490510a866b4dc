/*
 * An exception whose only content is the message it passes to Exception.
 */
using System;

public class ParsingWeaponException : Exception
{
	public ParsingWeaponException(string message) : base(message)
	{
	}
}
