using UnityEngine;

public class Item : MonoBehaviour {
    [SerializeField]
    private LevelManager _levelManager;

    public enum ItemType
    {
        Points,
        Ammo,
        KeyCard,
        Part
    }

    public ItemType _type;

    [SerializeField]
    private int _value;

    [SerializeField]
    private GameObject _slot;

    [SerializeField]
    private GameObject _collectEffect;

    /// <summary>
    /// UpdateValue takes the ItemType, cast to int, as its index.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            GameManager.Instance.UpdateValue((int)_type, _value);

            //for map pieces    
            if(_levelManager != null)
                {
                    // The object's tag tells the level manager which kind of item was collected.
                    _levelManager.UpdateItemCount(gameObject.tag);
                }

            //update HUD text relating to item
            _slot.GetComponent<Animation>().Play("itemCollected");

            //trigger again glitch
            gameObject.GetComponent<BoxCollider>().enabled = false;

        }
    } 
}
