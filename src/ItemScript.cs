using UnityEngine;
using System.Collections;

//the dropped item "i": holds an item or a chip until GameScript takes it (PickUpItem, AddItem/AddChip, FinalReply)
public class ItemScript : MonoBehaviour {

	private Item item;
	private int chip;

	[RPC]
	void Init(int[] st){
		item = new Item(st[0],st[1],st[2],st[3],st[4],new int[] {st[5],st[6],st[7]});
		GetComponent<Renderer>().material = (Material) Resources.Load("i/i"+item.id);
	}

	[RPC]
	void Chip(int id){
		chip = id;
		GetComponent<Renderer>().material = (Material) Resources.Load("cc/cc"+id);
	}

	void Request(GameObject g){
		// A nonzero chip takes precedence over item.
		if(chip != 0){
			PackageChip p = new PackageChip();
			p.id = chip;
			p.obj = gameObject;
			g.SendMessage("AddChip",p);
		}else{
			g.SendMessage("AddItem",new Package(item,gameObject));
		}
	}

	[RPC]
	void FinalReply(bool added){
		if(added){
			Network.RemoveRPCs(GetComponent<NetworkView>().viewID);
			Network.Destroy(gameObject);
		}
	}
}
