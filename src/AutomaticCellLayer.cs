/*
 * On wake, puts the object on the Wall or Ground layer when its sprite name starts with that word,
 * checking Wall first, and otherwise puts it on the Background layer.
 */
using UnityEngine;

public class AutomaticCellLayer : MonoBehaviour {

    static string[] names = { "Wall", "Ground" };
    static string defaultName = "Background";

    void Awake()
	{
        SpriteRenderer spriteRenderer = this.GetComponent<SpriteRenderer>();
        for (int i = 0; i < names.Length; i++)
        {
            if (spriteRenderer.sprite.name.StartsWith(names[i]))
            {
                this.gameObject.layer = LayerMask.NameToLayer(names[i]);
                return;
            }
        }

        this.gameObject.layer = LayerMask.NameToLayer(defaultName);
	}
}
