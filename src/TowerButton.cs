/*
 * Pairs a tower component with a drag sprite, both set in the Inspector and exposed read-only.
 */
using UnityEngine;

public class TowerButton : MonoBehaviour
{
    #region Variables
    [SerializeField]
    private TowerControll towerObject;

    [SerializeField]
    private Sprite dragSprite;
    #endregion
    public TowerControll TowerObject { get { return towerObject; } }

    public Sprite DragSprite { get { return dragSprite; } }


}
