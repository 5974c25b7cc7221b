/*
 * Sets a required Image's sprite by name, choosing from all sprites that Resources.LoadAll returns
 * for the _atlasName path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SyroLio.UI.Atlas
{
    [RequireComponent(typeof(Image))]
    public class ExtendedImage : MonoBehaviour
    {

        [SerializeField]
        internal string _atlasName;
        private Image _image;
        public Image Image
        {
            get
            {
                return _image ?? (_image = GetComponent<Image>());
            }
        }

        public void SetSprite(string name)
        {
            // Reloads the sprites on every call; Array.Find returns null when no name matches,
            // which clears the sprite.
            Image.sprite = System.Array.Find(Resources.LoadAll<Sprite>(_atlasName), sprite => sprite.name == name);
        }

        public string AtlasName
        {
            set
            {
                _atlasName = value;
            }
        }
    }
}
