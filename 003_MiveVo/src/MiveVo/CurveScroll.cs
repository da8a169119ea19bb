/*
 * Horizontal scroll list whose items are bent along an arc and tilted by their x position. `Awake`
 * finds the `ScrollRect` and `GridLayoutGroup`, collects the active children into `ActiveList` and
 * subscribes to scroll changes. On every scroll change, `UpdateContent` recomputes the arc ends
 * from the viewport and canvas scale, resizes the content width from the active child count, and
 * `SetHeight` moves each item onto the arc. Items added through `AddGameObject` get a three-level
 * wrapper (`ItemParent` / `Offset_X` / `CurveContainer`), and both `SetHeight` and
 * `GetParentBySub` rely on that shape. `ShowTween` slides all items in by tweening one shared x
 * offset down to 0.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace MiveVo
{
    public class CurveScroll : MonoBehaviour
    {
        public GridLayoutGroup grid;
        [HideInInspector]
        public float OffSetFrom = 1200;
        public List<RectTransform> InActiveList = new List<RectTransform>();
        public List<RectTransform> AllItemList = new List<RectTransform>();
        Vector3 center;
        public RectTransform Content;
        RectTransform viewPort;
        public ScrollRect scroll;
        /// <summary>
        /// Number of whole cells that fit the viewport width, recomputed by `SetCurveView`.
        /// </summary>
        public int CanViewNum;
        public List<RectTransform> ActiveList;
        public Vector3 CenterOffset;
        public float LineCurveWidth;
        float CanvasScale;
        /// <summary>
        /// Local x given to every item's `Offset_X` wrapper by `SetHeight`. The tweens drive it to
        /// 0.
        /// </summary>
        float ItemOffset_X;
        public GameObject Test;
        public bool IsTest;
        /// <summary>
        /// Parallel to `AllItemList`: index i in both refers to the same added object.
        /// </summary>
        List<GameObject> SubGoList = new List<GameObject>();
        public bool IsEditor;
        public int TestCount;
        /// <summary>
        /// World-space endpoints of the arc, set by `SetCurveView`.
        /// </summary>
        Vector3 left;
        Vector3 right;
        void Awake()
        {
            scroll = transform.GetComponent<ScrollRect>();
            scroll.onValueChanged.RemoveListener(OnValueChange);
            grid = transform.GetComponentInChildren<GridLayoutGroup>();
            Content = grid.transform as RectTransform;
            // Only children active in the hierarchy at this point become `ActiveList` entries.
            ActiveList = new List<RectTransform>(GetChilds<RectTransform>(Content.transform, false));
            Init();
            SetCurveView();
            scroll.onValueChanged.AddListener(OnValueChange);

        }
        #region test
        void TestOffset()
        {
            for (int i = 0; i < TestCount; i++)
            {
                GameObject go = GameObject.Instantiate(Test);
                AddGameObject(go);
            }
            UpdateContent();
            // Test slide-in: the offset goes from 1500 to 0 over 1.5 seconds, re-bending the items
            // each step.
            DG.Tweening.DOTween.To(() => 1500, offsetX => { ItemOffset_X = offsetX; SetHeight(); }, 0, 1.5f)
                .SetUpdate(UpdateType.Normal);
        }
        #endregion
        void Start()
        {
            if (IsTest)
            {
                TestOffset();
            }
            UpdateContent();
            SetStart();
        }
        void FixedUpdate()
        {
            if (IsTest && Input.GetKeyUp(KeyCode.A))
            {
                if (ActiveList.Count != 0)
                {
                    GameObject.Destroy(ActiveList[0].gameObject);
                    ActiveList.RemoveAt(0);
                }
                UpdateContent();
                SetHeight();
            }
        }
        public void UpdateContent()
        {
            SetCurveView();
            SetContent();
            SetHeight();

        }
        public void SetStart()
        {

            // Scrolls to the left end of the content.
            scroll.horizontalNormalizedPosition = 0;

        }
        void OnDrawGizmos()
        {
            if (IsEditor)
            {
                TestEditor();
            }

        }

        void TestEditor()
        {
            // Runs Awake again on every gizmo draw; Awake first drops the listeners it added before.
            Awake();
            UpdateContent();

            // Draws 100 sample points along the arc in the scene view, at progress 0 to 0.99.
            for (int i = 0; i < 100; i++)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(slerp(left, right, 0.01f * i, false, SlerpValue), 0.1f);
            }
            Gizmos.DrawSphere(left, 0.1f);
            Gizmos.DrawSphere(right, 0.1f);
        }
        /// <summary>
        /// 设置曲率
        /// </summary>
        void SetCurveView()
        {
            // Requires an object at this path. Its x scale converts canvas-unit widths into the
            // world units used for `left` and `right`.
            CanvasScale = GameObject.Find("[UI]/UIRoot/UICanvas").transform.localScale.x;
            viewPort = transform.GetChild(0) as RectTransform;
            center = viewPort.position;
            center += CenterOffset;
            // A width of 0 means use the viewport width, and the value found is kept for later
            // calls.
            if (LineCurveWidth == 0)
            {
                LineCurveWidth = viewPort.sizeDelta.x;
            }
            left = center;
            right = center;
            // Example: width 800 and canvas scale 0.01 put each endpoint 4 world units from the
            // center.
            left.x -= LineCurveWidth / 2 * CanvasScale;
            right.x += LineCurveWidth / 2 * CanvasScale;
            // Example: viewport 800, cell 150 and spacing 10 give 800/160 = 5.
            CanViewNum = (int)(viewPort.sizeDelta.x / (grid.cellSize.x + grid.spacing.x));
        }
        void Init()
        {
            scroll.onValueChanged.AddListener(OnValueChange);
        }

        /// <summary>
        /// 设置内容
        /// </summary>
        void SetContent()
        {
            Vector2 Vect = Content.sizeDelta;
            int count = GetChilds<Transform>(Content, false).Count;
            // Example: 4 active children, cell 150, spacing 10 and padding 20+20 give 600+30+40 =
            // 670.
            Vect.x = count * grid.cellSize.x + grid.spacing.x *
                (count - 1) + grid.padding.left + grid.padding.right;
            Content.sizeDelta = Vect;
        }
        void OnValueChange(Vector2 obj)
        {
            UpdateContent();
            SetHeight();
        }
        [Range(-10, 10)]
        public float SlerpValue;
        void SetHeight()
        {
            for (int i = 0; i < ActiveList.Count; i++)
            {
                // Needs child(0).child(0) under each entry: the `CurveContainer` under `Offset_X`,
                // as `AddGameObject` builds it.
                Transform rect = ActiveList[i].GetChild(0).GetChild(0);

                // Only y and z come from the arc; the item keeps its current world x.
                Vector3 tempVect = GetPos(rect.position);
                tempVect.x = rect.position.x;
                rect.position = tempVect;

                rect.parent.localPosition = new Vector3(ItemOffset_X, 0, 0);

                // Progress is 0 at `left` and 1 at `right`. Items at or past the right end keep
                // their rotation, while items left of `left` get a negative progress and are still
                // tilted.
                float progress = GetProgressByX(tempVect.x);
                if (progress >= 1)
                    continue;
                // Example: `angle` 30 and progress 0.25 give -7.5 degrees; the middle gets 0, and
                // the ends get ±15.
                rect.localEulerAngles = new Vector3(rect.localEulerAngles.x, rect.localEulerAngles.y, (progress - 0.5f) * angle);
            }
        }
        float GetProgressByX(float X)
        {
            // Guards the division below when the arc has no width.
            if (right.x == left.x)
                return 0;
            // Example: `left` -4, `right` 4 and X 2 give 6/8 = 0.75.
            return (X - left.x) / (right.x - left.x);
        }
        Vector3 GetPosByProgress(float value)
        {
            return slerp(left, right, value, false, SlerpValue);
        }
        Vector3 GetPos(Vector3 pos)
        {
            float value = GetProgressByX(pos.x);
            return GetPosByProgress(value);
        }
        /// <summary>
        /// Total tilt span in degrees from the left end to the right end of the arc.
        /// </summary>
        public float angle = 0;
        /// <summary>
        /// 返回子对象
        /// </summary>
        public static List<T> GetChilds<T>(Transform t, bool includeInactive = true)
        {
            List<T> list = new List<T>();
            for (int i = 0; i < t.childCount; i++)
            {
                // With `includeInactive` false, only children active in the hierarchy are
                // returned.
                if (includeInactive || t.GetChild(i).gameObject.activeInHierarchy)
                {
                    list.Add(t.GetChild(i).GetComponent<T>());
                }
            }
            return list;
        }
        /// <summary>
        /// 球形插值 From必须小于to 把一个球面分为两半 上半球面up=true 下半球面up=false
        /// </summary>
        /// <returns>The slerp.</returns>
        /// <param name="From">From.</param>
        /// <param name="To">To.</param>
        /// <param name="value">0-1.</param>
        /// <param name="up">If set to <c>true</c> up.</param>
        /// <param name="slerpvalue">Slerpvalue.</param>
        public static Vector3 slerp(Vector3 From, Vector3 To, float value, bool up = true, float slerpvalue = 1)
        {
            // Slerps the two vectors from a shared pivot and adds the pivot back, so points travel
            // on an arc around it. Example: From (-4,0,0), To (4,0,0), up false, slerpvalue 3 puts
            // the pivot at (0,3,0); halfway, (-4,-3) and (4,-3) give (0,-5), returned as (0,-2).
            int side = up ? 1 : -1;
            //取中间
            Vector3 center = (From + To) * 0.5f;
            center -= Vector3.up * side * slerpvalue;
            Vector3 fromV = From + center * side;
            Vector3 toV = To + center * side;
            Vector3 proV = Vector3.Slerp(fromV, toV, value);
            return proV - center * side;
        }

        public GameObject AddGameObject(GameObject go)
        {
            if (!SubGoList.Contains(go))
            {
                SubGoList.Add(go);
            }
            // Builds `ItemParent` → `Offset_X` → `CurveContainer` → go, so that the x offset and
            // the curve position are applied on separate transforms.
            RectTransform ItemParent = new GameObject("ItemParent").AddComponent<RectTransform>();
            ItemParent.localPosition = Vector3.zero;
            ItemParent.transform.SetParent(Content, false);

            RectTransform ItemOffsetX = new GameObject("Offset_X").AddComponent<RectTransform>();
            ItemOffsetX.localPosition = Vector3.zero;
            ItemOffsetX.SetParent(ItemParent, false);

            RectTransform newGo = new GameObject("CurveContainer").AddComponent<RectTransform>();
            newGo.SetParent(ItemOffsetX, false);
            newGo.localPosition = Vector3.zero;

            go.transform.SetParent(newGo, false);


            // The new `ItemParent` is already a child, so the content width counts it. It is not
            // yet in `ActiveList`, so this pass does not bend it.
            UpdateContent();
            // RemoveGameObject relies on AllItemList's indexes matching SubGoList's, which holds
            // while each go is added once.
            AllItemList.Add(ItemParent);
            ActiveList.Add(ItemParent);

            return ItemParent.gameObject;
        }
        public Tweener ShowTween()
        {
            // Setting the start offset first means the items appear shifted before the first tween
            // step. The returned `Tweener` lets the caller chain or kill the slide.
            ItemOffset_X = OffSetFrom;
            SetHeight();
            return  DOTween.To(() => OffSetFrom, offsetX => { ItemOffset_X = offsetX; SetHeight(); }, 0, 1).SetEase(Ease.InOutQuad); 

        }
        public void RemoveGameObject(GameObject go)
        {
            // Finds go in `SubGoList` and destroys the `ItemParent` at the same index in
            // `AllItemList`.
            for (int i = 0; i < SubGoList.Count; i++)
            {
                if (go == SubGoList[i])
                {
                    GameObject.Destroy(AllItemList[i].gameObject);
                    ActiveList.Remove(AllItemList[i]);
                    SubGoList.RemoveAt(i);
                    AllItemList.RemoveAt(i);
                }
            }
            UpdateContent();
        }
        public void ShowGameObject(GameObject go, bool IsShow = true)
        {
            // Toggles the whole `ItemParent`; the content width then counts only the active
            // wrappers.
            GetParentBySub(go).SetActive(IsShow);
            UpdateContent();
        }
        public GameObject GetParentBySub(GameObject go)
        {
            // Valid only for objects added through `AddGameObject`, three levels under their
            // `ItemParent`.
            return go.transform.parent.parent.parent.gameObject;
        }

    }
}
