using UnityEngine;

/// <summary>
/// A menu of items in a row that slides so that the current item stands at the centre; a click on
/// an item is told to the scene through OnItemClicked.
/// </summary>
public class LevelMenu2D : Singleton<LevelMenu2D> {

    public delegate void ItemClickHandler(int index, GameObject item);
    public event ItemClickHandler OnItemClicked;

    public GameObject[] items;
    public bool isBounded;
    public bool showNextBackButtons;
    public GameObject nextButtonObject;
    public GameObject backButtonObject;
    public float speed = 600f;

    private Vector3 _centre;
    private Vector3 _target;

    public static LevelMenu2D I
    {
        get
        {
            return (LevelMenu2D)mInstance;
        }
    }

    public int CurrentItem { get; private set; }

    public bool isMoving { get; private set; }

    public int indexOf(GameObject item)
    {
        return System.Array.IndexOf(items, item);
    }

    public void gotoItem(GameObject item)
    {
        GoTo(indexOf(item));
    }

    public void gotoNextItem()
    {
        GoTo(CurrentItem + 1);
    }

    public void gotoBackItem()
    {
        GoTo(CurrentItem - 1);
    }

    public void dispatchCurrentItemClick(int index, GameObject item)
    {
        if (OnItemClicked != null)
        {
            OnItemClicked(index, item);
        }
    }

    /// <summary>
    /// Makes the item current, kept within the items, and sets the menu moving so that it stands
    /// at the centre.
    /// </summary>
    private void GoTo(int index)
    {
        CurrentItem = System.Math.Min(System.Math.Max(index, 0), items.Length - 1);
        _target = transform.position + _centre - items[CurrentItem].transform.position;
        isMoving = _target != transform.position;
    }

    /// <summary>
    /// The first item is current at start, so where it stands is the centre.
    /// </summary>
    void Start()
    {
        _centre = items[0].transform.position;
        _target = transform.position;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, _target, speed * Time.deltaTime);
        isMoving = _target != transform.position;
    }
}
