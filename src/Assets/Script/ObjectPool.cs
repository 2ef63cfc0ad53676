/*
 * Keeps reusable clones of one template object, so callers can take an inactive instance instead
 * of instantiating a new one each time. CreatePool must run first, because it sets the template
 * and creates the list. GetObject switches on the first inactive clone it finds and grows the list
 * when every clone is active. A clone rejoins the pool by being deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class ObjectPool : MonoBehaviour
{
    private List<GameObject> _poolObjList;
    private GameObject _poolObj;
     
    public void CreatePool(GameObject obj, int maxCount)
    {
        this._poolObj = obj;
        this._poolObjList = new List<GameObject>();
         
        for(int i = 0; i < maxCount; i++)
        {
            GameObject newObj = CreateNewObject();
            newObj.SetActive(false);
            this._poolObjList.Add(newObj);
        }
    }
     
    public GameObject GetObject()
    {
        foreach(var obj in _poolObjList)
        {
            if(!obj.activeSelf)
            {
                obj.SetActive(true);
                return obj;
            }
        }
         
        // Every clone is active, so the pool grows by one; nothing here ever removes entries.
        GameObject newObj = CreateNewObject();
        newObj.SetActive(true);
        _poolObjList.Add(newObj);
        return newObj;
    }
     
    /// <summary>
    /// Each clone is named after the template plus the list count + 1, so CreatePool with maxCount
    /// 3 gives names ending in 1, 2 and 3.
    /// </summary>
    private GameObject CreateNewObject()
    {
        //オブジェクトのインスタンス化
        GameObject retObj = GameObject.Instantiate(_poolObj) as GameObject;
         
        //インスタンスの名前を変更
        retObj.name = _poolObj.name + (this._poolObjList.Count + 1);
         
        return retObj;
    }
}
