using System;

[Serializable]
public abstract class Role
{
	protected Role()
	{

	}

}
