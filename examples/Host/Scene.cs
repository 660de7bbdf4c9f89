using System.Linq;
using System.Reflection;
using EVL;
using EVL.Managers;
using EVL.Views;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the game's scene as the Unity editor would have saved it: ProjectRoot with the
    /// ViewManager and the managers, a view per ViewManager field, the cameras and tagged objects
    /// the code looks up, and the list-row prefabs.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// The object that holds every view.
        /// </summary>
        public static GameObject Canvas { get; private set; }

        /// <summary>
        /// Builds the scene, has the scene loader build it again, and runs the first frame.
        /// </summary>
        public static void Start()
        {
            EngineLoop.Reset();
            SceneManager.SceneLoader = Build;
            Build();
            EngineLoop.Frame(1 / 30f);
        }

        public static void Build()
        {
            var root = new GameObject("ProjectRoot");
            var viewManager = root.AddComponent<ViewManager>();
            viewManager.UIAtlas = new SpriteAtlas();
            viewManager.IconAtlas = new SpriteAtlas();
            viewManager.DecorationAtlas = new SpriteAtlas();
            root.AddComponent<SoundManager>();
            root.AddComponent<EffectManager>();
            root.AddComponent<UpdateManager>();
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            new GameObject("UI Camera") { tag = "UICamera" }.AddComponent<Camera>();
            new GameObject("BuffEffectParent") { tag = "BuffEffectParent" };
            Canvas = new GameObject("Canvas");
            foreach (var field in typeof(ViewManager).GetFields().Where(x => typeof(BaseView).IsAssignableFrom(x.FieldType)))
            {
                var go = new GameObject(field.Name);
                go.transform.SetParent(Canvas.transform, false);
                var view = go.AddComponent(field.FieldType);
                field.SetValue(viewManager, view);
                Wire(view);
            }
            root.AddComponent<ProjectRoot>();
        }

        /// <summary>
        /// Gives a view what the stand-in scene leaves empty: its game components, its row
        /// prefabs, a ToggleScrollRect above each list of a panel, a hidden row cache, and its
        /// parts inside their containers.
        /// </summary>
        private static void Wire(Component view)
        {
            var fields = view.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (var field in fields)
            {
                var value = field.GetValue(view) as UnityEngine.Object;
                if (field.Name.EndsWith("Prefab") && value == null)
                {
                    field.SetValue(view, Prefab(field.Name.Substring(0, field.Name.Length - "Prefab".Length)));
                }
                else if (field.FieldType == typeof(LayoutGroup) && view is BaseTogglePanelView)
                {
                    var scrollRect = new GameObject("ScrollRect");
                    // A tab's list lies in its scroll: StockElementGrid in StockScroll.
                    var scroll = fields.FirstOrDefault(x => x.Name == field.Name.Replace("ElementGrid", "Scroll"))?.GetValue(view) as GameObject;
                    scrollRect.transform.SetParent(scroll != null ? scroll.transform : view.transform, false);
                    scrollRect.AddComponent<ToggleScrollRect>();
                    var grid = new GameObject(field.Name);
                    grid.transform.SetParent(scrollRect.transform, false);
                    field.SetValue(view, grid.AddComponent<VerticalLayoutGroup>());
                    UnityEngine.Object.Destroy(((Component)value).gameObject);
                }
                else if (field.Name.StartsWith("Cache") && value is Component cache)
                {
                    cache.gameObject.SetActive(false);
                }
                else if (value == null && typeof(MonoBehaviour).IsAssignableFrom(field.FieldType) && !typeof(BaseView).IsAssignableFrom(field.FieldType))
                {
                    var go = new GameObject(field.Name);
                    go.transform.SetParent(view.transform, false);
                    field.SetValue(view, go.AddComponent(field.FieldType));
                }
            }
            // A container holds the parts named like it: ResultContainer holds ResultText.
            foreach (var container in fields.Where(x => x.FieldType == typeof(GameObject) && x.Name.EndsWith("Container")))
            {
                var prefix = container.Name.Substring(0, container.Name.Length - "Container".Length);
                foreach (var part in fields.Where(x => x != container && x.Name.StartsWith(prefix)))
                {
                    var value = part.GetValue(view);
                    var transform = value is GameObject go ? go.transform : (value as Component)?.transform;
                    if (transform != null && transform.parent == view.transform)
                    {
                        transform.SetParent(((GameObject)container.GetValue(view)).transform, false);
                    }
                }
            }
        }

        /// <summary>
        /// A row prefab holds the view named like its field: "HenchmanElement" gives
        /// HenchmanElementView, "StoreElement" the one view whose name ends so (CurrencyStoreElementView).
        /// </summary>
        private static GameObject Prefab(string name)
        {
            var type = typeof(BaseView).Assembly.GetTypes()
                .Where(x => typeof(BaseView).IsAssignableFrom(x) && x.Name.EndsWith(name + "View"))
                .OrderBy(x => x.Name.Length).First();
            var prefab = EngineLoop.Prefab(name);
            Wire(prefab.AddComponent(type));
            return prefab;
        }
    }
}
