/*
 * A serializable record of a role title and the person names listed under it.
 */
using System;

[Serializable]
public class Role
{
	public string roleTitle;

	public string[] personNames;
}
