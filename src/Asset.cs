/*
 * Pairs a bundle name with an asset name; PoolName joins them, e.g. "world" and "Tree" give
 * "world_Tree".
 */
using UnityEngine;

public class Asset : MonoBehaviour {
    public string Bundle, Name;

    public Asset(string b, string n){
        set(b, n);
    }

    public void set(string b, string n){
        Bundle = b;
        Name = n;
    }

    public void set(Asset A){
        set(A.Bundle, A.Name);
    }

    public string PoolName {
        get{
            return Bundle+"_"+Name;
        }
    }
}
