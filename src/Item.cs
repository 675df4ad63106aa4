/*
 * A plain data record for one item; ItemScript builds it from eight ints, the last three forming
 * aspect.
 */
using UnityEngine;
using System.Collections;

public class Item {

	public int id, q, exp, tier, corrupted;
	public int[] aspect;

	public Item(int id, int q, int exp, int tier, int corrupted, int[] aspect){
		this.id = id;
		this.q = q;
		this.exp = exp;
		this.tier = tier;
		this.corrupted = corrupted;
		this.aspect = aspect;
	}
}
