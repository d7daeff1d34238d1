using UnityEngine;


public class Player : Role
{
	
}
