using UnityEngine;
using System.Collections;

//what GameScript.AddItem is sent: the item, and the object that offered it (it gets the reply)
public class Package {

	public Item item;
	public GameObject obj;

	public Package(Item item, GameObject obj){
		this.item = item;
		this.obj = obj;
	}
}

//what TextGet.Init is sent: the name and amount of what was picked up
public class Package1 {

	public string name;
	public int q;

	public Package1(string name, int q){
		this.name = name;
		this.q = q;
	}
}

//what GameScript.AddChip is sent: the chip, and the object that offered it
public class PackageChip {

	/// <summary>
	/// There is no constructor; fields are set one by one.
	/// </summary>
	public int id;
	public GameObject obj;
}
