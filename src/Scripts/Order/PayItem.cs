/*
 * Serializable payment records of order, token and data strings; PayInfo keeps them in a list that
 * starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PayItem
{
	public string order;
	public string token;
	public string data;
}

[System.Serializable]
public class PayInfo
{
    public List<PayItem> PayList = new List<PayItem> ();
}
