/*
 * Runs a 3x3 sliding puzzle. Start spawns nine tiles at the given points, deals them the ids 1 to
 * 9 at random, makes the deal solvable, and records each tile in a grid indexed [X][Y]. The tile
 * with id 9 is hidden and acts as the gap. Clicking a tile next to the gap swaps their positions
 * and grid cells. A solved grid saves a faster time and disables the component, which stops the
 * timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PtManager : MonoBehaviour
{
    public static PtManager Instance;
    float bestTimer;
    /// <summary>
    /// Tiles in spawn order; the tile at index i sits at column i % 3 and row i / 3.
    /// </summary>
    readonly ImageView[] btns = new ImageView[9];
    /// <summary>
    /// Grid of tiles indexed [X][Y], kept in step with each tile's X and Y by Init and ChangeModel.
    /// </summary>
    ImageView[][] ImageViews;
    /// <summary>
    /// Pool of unused ids from 1 to 9; Start draws from it without repeats.
    /// </summary>
    readonly List<int> ids = new List<int>();
    /// <summary>
    /// The hidden tile with id 9, which serves as the empty cell.
    /// </summary>
    ImageView LastImage;
    public Transform[] points;


    float timer;//计时器
    public Text txtBest;
    public Text txtCurrent;

    private void Awake()
    {
        Instance = this;
        ImageViews = new ImageView[3][];
        for (int i = 0; i < ImageViews.Length; i++)
        {
            ImageViews[i] = new ImageView[3];
        }
        for (int i = 1; i < 10; i++)
        {
            ids.Add(i);
        }
    }
    void Start()
    {
        for (int i = 0; i < 9; i++)
        {
            // Each tile is a copy of the prefab at Resources path img, which must carry an
            // ImageView and a Button.
            GameObject member = (GameObject)Instantiate(Resources.Load("img"));
            member.transform.position = points[i].position;
            member.transform.rotation = points[i].rotation;
            member.transform.parent = transform;
            member.transform.localScale = Vector3.one;
            ImageView obj = member.GetComponent<ImageView>();
            // Rows and columns follow reading order; for example, i = 5 gives Y = 1 and X = 2.
            if (i <= 8 && i >= 6)
            {
                obj.Y = 2;
            }
            else if (i <= 5 && i >= 3)
            {
                obj.Y = 1;
            }
            else if (i <= 2)
            {
                obj.Y = 0;
            }
            if (i == 0 || i == 3 || i == 6)
            {
                obj.X = 0;
            }
            else if (i == 1 || i == 4 || i == 7)
            {
                obj.X = 1;
            }
            else if (i == 2 || i == 5 || i == 8)
            {
                obj.X = 2;
            }
            // Removing each id once it is drawn makes the nine tiles a permutation of 1 to 9.
            int ind = Random.Range(0, ids.Count);
            int theId = ids[ind];
            ids.RemoveAt(ind);
            obj.Iint(theId);
            btns[i] = obj;
        }
        // Only a deal whose tiles 1 to 8 hold an even number of inversions in reading order can be
        // solved, so an odd deal swaps the ids of its first two tiles that are not the gap.
        int inversions = 0;
        for (int i = 0; i < 9; i++)
        {
            for (int j = i + 1; j < 9; j++)
            {
                if (btns[i].Id != 9 && btns[j].Id != 9 && btns[i].Id > btns[j].Id)
                {
                    inversions++;
                }
            }
        }
        if (inversions % 2 == 1)
        {
            // Finds the first two slots that are not the gap: if slot 0 holds 9, then a = 1 and b
            // = 2; if slot 1 holds 9, then a = 0 and b = 2. Swapping two tile ids changes the
            // inversion count by an odd amount, which makes it even.
            int a = btns[0].Id == 9 ? 1 : 0;
            int b = btns[a + 1].Id == 9 ? a + 2 : a + 1;
            int id = btns[a].Id;
            btns[a].Id = btns[b].Id;
            btns[b].Id = id;
            // These ids change without going through Iint, so both labels have to be rewritten
            // here.
            btns[a].t.text = btns[a].Id.ToString();
            btns[b].t.text = id.ToString();
        }
        Init();
        // 1e10 is the default when no time is stored, and the check below uses it to show that
        // there is no record yet.
        bestTimer = PlayerPrefs.GetFloat("bestTime", 1e+10f);
        if (bestTimer == 1e+10f)
        {
            txtBest.text = "no succeed";
        }
        else
        {
            txtBest.text = bestTimer.ToString();
        }

    }

    void Init()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            // Needs X and Y to be set on every tile, so it runs only after Start has placed all
            // nine.
            ImageViews[btns[i].X][btns[i].Y] = btns[i];
            if (btns[i].Id == 9)
            {
                LastImage = btns[i];
                LastImage.gameObject.SetActive(false);
            }
        }
    }

    void Update()
    {
        // Counts scaled time until CheckSucceed disables this component.
        timer += Time.deltaTime;
        txtCurrent.text = timer.ToString();
    }
    public void Click(ImageView obj)
    {
        if (CheckCanMove(obj))
        {
            // The clicked tile takes the gap's position and the gap takes the tile's old one, and
            // the grid is swapped to match.
            Move(obj.transform, LastImage.gameObject.transform.position);
            ChangeModel(obj);
            if (CheckSucceed())
            {
            }
        }
    }
    void ChangeModel(ImageView obj)
    {
        // Swaps grid coordinates between the tile and the gap and rewrites both cells, so
        // ImageViews keeps matching the positions on screen.
        int x = obj.X;
        int y = obj.Y;
        obj.X = LastImage.X;
        obj.Y = LastImage.Y;
        LastImage.X = x;
        LastImage.Y = y;
        ImageViews[obj.X][obj.Y] = obj;
        ImageViews[x][y] = LastImage;
    }
    public void Move(Transform rect, Vector3 pos)
    {
        Vector3 last = rect.position;
        rect.position = pos;
        LastImage.transform.position = last;
    }

    bool CheckCanMove(ImageView obj)
    {
        // A tile moves only when it shares a row or column with the gap and is one cell away;
        // diagonal neighbours fail both tests.
        if (obj.X == LastImage.X && Mathf.Abs(obj.Y - LastImage.Y) == 1)
        {
            return true;
        }
        if (obj.Y == LastImage.Y && Mathf.Abs(obj.X - LastImage.X) == 1)
        {
            return true;
        }
        return false;
    }

    public bool CheckSucceed()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Solved means that cell [i][j], at column i and row j, holds id j * 3 + i + 1.
                // For example, column 2 of row 1 must hold 6, and the gap's 9 ends in the bottom
                // right.
                if (ImageViews[i][j].Id != j * 3 + i + 1)
                {
                    return false;
                }
            }
        }
        // Only a faster finish overwrites the saved best time.
        if (timer < bestTimer)
        {
            PlayerPrefs.SetFloat("bestTime", timer);
        }
        // Disabling stops Update, which freezes the timer at the finishing time.
        this.enabled = false;
        return true;
    }
}
