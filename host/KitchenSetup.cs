// The kitchen as the host builds it for any scene that installs InstallerKitchen (Cafe, TestMachines): the kitchen view
// with its machine places, the kitchen girls' view with their places, and every machine view with the parts its code
// reads (a ZenjectBinding each), the inspector-wired button calls, and the animator controller the fruit cutter's
// animation events come from. Call Build() inside a scene's build callback, before its SceneContext runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PatrolCafe.Camera;
using PatrolCafe.Config;
using PatrolCafe.Input;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Machines.Bake;
using PatrolCafe.Machines.Dispenser;
using PatrolCafe.Machines.Drinks;
using PatrolCafe.Machines.Freezer;
using PatrolCafe.Machines.FruitCutter;
using PatrolCafe.Machines.Magic;
using PatrolCafe.Machines.Mixer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using BindTypes = Zenject.ZenjectBinding.BindTypes;

namespace Host
{
    public static class KitchenSetup
    {
        /// <summary>Where the kitchen stands in the scene (apart from the cafe).</summary>
        public static readonly Vector3 Origin = new Vector3(100f, 0f, 0f);

        /// <summary>The machine places of KitchenView (local to the kitchen): machines wait at Start, stand on the table, play at the Centre.</summary>
        public static readonly Dictionary<KitchenPlaceTypes, Vector3> Places = new Dictionary<KitchenPlaceTypes, Vector3>
        {
            { KitchenPlaceTypes.MachineStart, new Vector3(-12f, 0f, 0f) }, { KitchenPlaceTypes.MachineOnTable, new Vector3(0f, 0f, 0f) },
            { KitchenPlaceTypes.MachineCentre, new Vector3(0f, 1f, -1f) }, { KitchenPlaceTypes.MachineHidden, new Vector3(12f, 0f, 0f) },
        };

        /// <summary>Gives the kitchen cameras their view of the kitchen: orthographic, the focused one closer on the centre place.</summary>
        public static void PlaceCamera(Transform camera, UnityEngine.Camera cam, CameraTypes type)
        {
            cam.orthographic = true;
            cam.orthographicSize = type == CameraTypes.KitchenFocusedOnMachine ? 3f : 6f;
            camera.position = Origin + (type == CameraTypes.KitchenFocusedOnMachine ? new Vector3(0f, 1f, -10f) : new Vector3(0f, 2f, -10f));
            if (type == CameraTypes.Kitchen) camera.gameObject.AddComponent<PhysicsRaycaster>(); // world objects (the drinks lever) take pointer events
        }

        public static void Build()
        {
            var kitchen = Obj<KitchenView>("Kitchen", null, Origin);
            Bind(kitchen, BindTypes.BaseType);
            var root = kitchen.transform;
            Set(kitchen, "_kitchenPlaceProviders", Places.Select(p => New<KitchenPlaceProvider>("_type", p.Key, "_transform", Obj<Transform>("Place" + p.Key, root, p.Value))).ToArray());

            var girls = Obj<KitchenGirlsView>("KitchenGirls", root);
            var girlPlaces = new[] { (KitchenGirlPlaceTypes.Ready, -12f), (KitchenGirlPlaceTypes.AtTable, 1.5f), (KitchenGirlPlaceTypes.Centered, 2.5f), (KitchenGirlPlaceTypes.Gone, 12f) };
            Set(girls, "_places", girlPlaces.Select(p => New<KitchenGirlPlaceProvider>("_placeType", p.Item1, "_place", Obj<Transform>("GirlPlace" + p.Item1, girls.transform, new Vector3(p.Item2, 0f, 1f)))).ToArray());
            Set(girls, "_root", girls.transform);
            Bind(girls, BindTypes.AllInterfacesAndSelf);

            Bakery(root);
            Drinks(root);
            FruitCutter(root);
            Mixer(root);
            Dispenser(root);
            Freezer(root);
            Magic(root);
        }

        // Bakery: the heat indicator moves between the bottom and top marks; the stove button raises the heat.
        static void Bakery(Transform kitchen)
        {
            var view = Machine<BakeView>("Bakery", kitchen);
            Set(view, "_botBakeZone", Obj<Transform>("BakeZoneBottom", view.transform, new Vector3(1f, -1f, 0f)));
            Set(view, "_topBakeZone", Obj<Transform>("BakeZoneTop", view.transform, new Vector3(1f, 1f, 0f)));
            Set(view, "_bakeButton", Obj<Button>("BakeButton", view.transform));
            Bind(view);
        }

        // Drinks: the lever slides from its top mark to its bottom mark (a drag through the event system), the bar fills in steps.
        static void Drinks(Transform kitchen)
        {
            var view = Machine<DrinksView>("Drinks", kitchen);
            var arm = Obj<DrinksArmView>("Lever", view.transform, new Vector3(1f, 1f, 0f));
            arm.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
            Set(arm, "_topArm", Obj<Transform>("LeverTop", view.transform, new Vector3(1f, 1f, 0f)));
            Set(arm, "_bottomArm", Obj<Transform>("LeverBottom", view.transform, new Vector3(1f, -1f, 0f)));
            Bind(arm);
            var bar = Obj<DrinksBarView>("Bar", view.transform);
            var slider = Obj<Slider>("Slider", bar.transform);
            slider.maxValue = 2f;
            Set(bar, "_bar", slider);
            Bind(bar);
            var water = Obj<DrinksWaterView>("Water", view.transform);
            Set(water, "_waterRenderer", Obj<MeshRenderer>("Glass", water.transform));
            Bind(water);
            Bind(view);
        }

        // Fruit cutter: the scanner runs over the fruit (its scan clip), marking slices; the laser runs on its rail and
        // the button cuts where it stands.
        static void FruitCutter(Transform kitchen)
        {
            var view = Machine<FruitCutterView>("FruitCutter", kitchen, standardProgress: false); // its progress shows on its own bar
            var animator = view.GetComponent<Animator>();
            Obj<Button>("CutButton", view.transform);
            var laser = Obj<FruitLaser>("Laser", view.transform, new Vector3(0f, 0.5f, 0f));
            Set(laser, "_laserHead", Obj<Transform>("Head", laser.transform).gameObject);
            Set(laser, "_railLength", 2f);
            Set(view, "_laser", laser);
            var scanner = Obj<FruitScanner>("Scanner", view.transform, new Vector3(-2.45f, 0f, 0f));
            Bind(scanner, BindTypes.AllInterfacesAndSelf);
            var progress = Obj<ProgressBarView>("CutProgress", view.transform);
            Set(progress, "_fillSpeed", 2f);
            Bind(progress);
            var fruit = Obj<FruitView>("Fruit", view.transform);
            foreach (var name in new[] { "lemon", "nut", "strawberry", "raspberry" })
            {
                var go = Obj<Transform>(name, fruit.transform).gameObject;
                for (int i = 0; i < 4; i++)
                {
                    var slice = Obj<Slice>("Slice" + i, go.transform, new Vector3(-1.5f + i, 0f, 0f));
                    var mark = Obj<SpriteRenderer>("Mark", slice.transform);
                    mark.sprite = Resources.Load<Sprite>("Sprites/Blank");
                    mark.drawMode = SpriteDrawMode.Sliced;
                    Set(slice, "_mark", mark.gameObject);
                }
                Set(fruit, "_" + name, go);
            }
            Bind(fruit);
            Bind(view);

            // The cutter's animator controller: off -> (Working) scan, whose clip moves the scanner over the fruit and
            // raises OnScanStarted/OnScanFinished -> idle at work -> (Cut) cut, raising OnCutFinished -> back at work.
            var graph = view.gameObject.AddComponent<AnimatorGraph>();
            graph.Animator = animator;
            graph.Entry("FruitCutter_off");
            graph.On("FruitCutter_off", "Working", false, true, "FruitCutter_scan").On(null, "Working", false, false, "FruitCutter_off")
                .On("FruitCutter_work", "Cut", true, true, "FruitCutter_cut");
            graph.Clip("FruitCutter_scan", 1f, "FruitCutter_work", view.OnScanFinished, view.OnScanStarted,
                t => scanner.transform.localPosition = new Vector3(Mathf.Lerp(-2.45f, 2.55f, t), 0f, 0f));
            graph.Clip("FruitCutter_cut", 0.5f, "FruitCutter_work", view.OnCutFinished);
        }

        // Mixer: ingredients fall from the drop line onto the left or the right floor (their collisions come from the
        // physics the test delivers); the divider and the input strip sit between.
        static void Mixer(Transform kitchen)
        {
            var view = Machine<MixerView>("Mixer", kitchen);
            Set(view, "_leftBowl", Obj<Transform>("LeftBowl", view.transform, new Vector3(-1f, -1f, 0f)));
            Set(view, "_rightBowl", Obj<Transform>("RightBowl", view.transform, new Vector3(1f, -1f, 0f)));
            Bind(view);
            var input = Obj<MixerInputView>("MixerInput", view.transform);
            Set(input, "_collider", Box(input.gameObject, new Vector3(4f, 1f, 1f)));
            Bind(input);
            Bind(Obj<MixerDividerView>("Divider", view.transform));
            var drop = Obj<MixerIngredientRoot>("Ingredients", view.transform);
            Set(drop, "_root", drop.transform);
            Set(drop, "_positionMin", Obj<Transform>("DropMin", drop.transform, new Vector3(-0.5f, 2f, 0f)));
            Set(drop, "_positionMax", Obj<Transform>("DropMax", drop.transform, new Vector3(0.5f, 2f, 0f)));
            Bind(drop, BindTypes.AllInterfacesAndSelf);
            foreach (var left in new[] { true, false })
            {
                var floor = Obj<MixerIngredientFloor>(left ? "FloorLeft" : "FloorRight", view.transform, new Vector3(left ? -1f : 1f, -1.5f, 0f));
                Set(floor, "_isLeft", left);
                Box(floor.gameObject, new Vector3(2f, 0.2f, 1f));
            }
        }

        // Dispenser: ingredients drop from two pipes; the cup (moved by a drag) catches them, the floor takes the rest;
        // caught good ones go on to the checker pipe.
        static void Dispenser(Transform kitchen)
        {
            var view = Machine<DispenserView>("Dispenser", kitchen);
            Bind(view);
            var ids = new[] { IngredientId.Chocolate, IngredientId.Caramel };
            var pipes = Obj<DispenserIngredientRoot>("Pipes", view.transform);
            Set(pipes, "_pipes", new[] { -1f, 1f }.Select((x, i) => Pipe("Pipe" + i, pipes.transform, new Vector3(x, 2f, 0f), ids)).ToList());
            Set(pipes, "_checkerPipe", Pipe("CheckerPipe", pipes.transform, new Vector3(2.5f, 1f, 0f), ids));
            Set(pipes, "_root", pipes.transform);
            Bind(pipes, BindTypes.AllInterfacesAndSelf);
            var cup = Obj<DispenserCupView>("Cup", view.transform, new Vector3(0f, -1f, 0f));
            Set(cup, "_transform", cup.transform);
            Set(cup, "_rigidbody", cup.gameObject.AddComponent<Rigidbody>());
            Set(cup, "_leftLimiter", Obj<Transform>("CupLeft", view.transform, new Vector3(-2f, -1f, 0f)));
            Set(cup, "_rightLimiter", Obj<Transform>("CupRight", view.transform, new Vector3(2f, -1f, 0f)));
            Set(cup, "_touchField", Box(Obj<Transform>("CupTouchField", view.transform).gameObject, new Vector3(4f, 1f, 1f)));
            Box(Obj<DispenserCupCather>("CupCatcher", cup.transform).gameObject, new Vector3(0.6f, 0.2f, 1f));
            Bind(cup);
            var input = Obj<DispenserInputView>("DispenserInput", view.transform);
            Set(input, "_collider", Box(input.gameObject, new Vector3(4f, 1f, 1f)));
            Bind(input);
            Box(Obj<DispenserIngredientFloor>("Floor", view.transform, new Vector3(0f, -2f, 0f)).gameObject, new Vector3(6f, 0.2f, 1f));
            Box(Obj<DispenserCheckerPipeCleaner>("CheckerPipeCleaner", view.transform, new Vector3(2.5f, -2f, 0f)).gameObject, new Vector3(0.6f, 0.2f, 1f));
        }

        static DispenserIngredientPipe Pipe(string name, Transform parent, Vector3 position, IngredientId[] ids)
        {
            var pipe = Obj<DispenserIngredientPipe>(name, parent, position);
            Set(pipe, "_transorm", pipe.transform);
            Set(pipe, "_ingredientList", ids.Select(id => Item(id, pipe.transform)).ToList());
            return pipe;
        }

        static ItemIngredient Item(IngredientId id, Transform parent)
        {
            var image = Obj<SpriteRenderer>("Image" + id, parent).gameObject;
            image.SetActive(false);
            return new ItemIngredient { IngredietnId = id, Image = image };
        }

        // Freezer: ingredients ride the conveyor from the spawn point; the claw's catcher takes what it comes down on,
        // the out border takes what rides past.
        static void Freezer(Transform kitchen)
        {
            var view = Machine<FreezerView>("Freezer", kitchen);
            var claw = Obj<SpriteRenderer>("Claw", view.transform, new Vector3(0f, 2f, 0f));
            claw.drawMode = SpriteDrawMode.Sliced;
            claw.size = new Vector2(0.5f, 0.5f);
            Set(view, "_clawSpriteRenderer", claw);
            var checkers = Obj<Transform>("Checkers", view.transform, new Vector3(0f, 1.5f, 0f));
            Set(view, "_checkersTransform", checkers);
            Box(Obj<FreezerClawCatcher>("ClawCatcher", checkers).gameObject, new Vector3(0.4f, 0.2f, 1f));
            Set(view, "_clawButton", Box(Obj<ClickableMonoBehaviour>("ClawButton", view.transform, new Vector3(2f, -1f, 0f)).gameObject, Vector3.one).GetComponent<ClickableMonoBehaviour>());
            var balls = Obj<FreezerIceCreamBallsCreator>("IceCreamBalls", view.transform, new Vector3(2f, 0f, 0f));
            Set(balls, "_spawnPoint", balls.transform);
            Set(balls, "_iceCreams", new[] { IngredientId.Icecream, IngredientId.Vanilla }.Select(id =>
                New<FreezerIceCream>("_ingredientId", id, "_iceCreamObject", Resources.Load<GameObject>("Prefabs/Machines/IceCreamBall"))).ToList());
            Set(view, "_freezerIceCreamBallsCreator", balls);
            Bind(view);
            Bind(Obj<FreezerTrailView>("Conveyor", view.transform));
            var spawn = Obj<FreezerSpawnPointHolder>("Spawn", view.transform);
            Set(spawn, "_spawnPoint", Obj<Transform>("SpawnPoint", spawn.transform, new Vector3(-3f, 0f, 0f)));
            Set(spawn, "_root", spawn.transform);
            Bind(spawn);
            var indicator = Obj<FreezerItemIngredientIndicator>("Indicator", view.transform, new Vector3(0f, 3f, 0f));
            Set(indicator, "_ingredientList", new[] { IngredientId.Icecream, IngredientId.Vanilla }.Select(id => Item(id, indicator.transform)).ToList());
            Bind(indicator);
            Box(Obj<FreezerIngredientOutBorder>("OutBorder", view.transform, new Vector3(3.5f, 0f, 0f)).gameObject, new Vector3(0.2f, 1f, 1f));
        }

        // Magic machine: a flask per magic ingredient, each with a pour button; the main flask fills from them and its
        // spray button releases it. The buttons' onClick calls are the ones the prefab wires in the inspector.
        static void Magic(Transform kitchen)
        {
            var view = Machine<MagicMachineView>("MagicMachine", kitchen);
            var colors = new[] { Color.red, Color.green, Color.blue, Color.yellow };
            var ids = new[] { IngredientId.PhilosophiersStone, IngredientId.Mandrake, IngredientId.FenixFeather, IngredientId.GorynychTear };
            Set(view, "_flasks", ids.Select((id, i) =>
            {
                var flask = Obj<MagicFlaskView>("Flask" + id, view.transform, new Vector3(-1.5f + i, 1f, 0f));
                var button = UiButton("Pour", flask.transform);
                button.onClick.AddListener(flask.DropLiquid);
                button.gameObject.SetActive(false);
                var liquid = Obj<SpriteRenderer>("Liquid", flask.transform);
                liquid.color = colors[i];
                liquid.drawMode = SpriteDrawMode.Sliced;
                Set(flask, "_button", button.gameObject, "_ingredientId", id, "_liquid", liquid, "_maximumFillValue", 1f, "_maximumBubbleMaskHeight", 1f, "_dropAnimationTime", 0.1f);
                return flask;
            }).ToList());
            var main = Obj<MagicMainFlaskView>("MainFlask", view.transform, new Vector3(0f, -1f, 0f));
            var layer = Obj<SpriteRenderer>("LiquidLayer", main.transform);
            layer.drawMode = SpriteDrawMode.Sliced;
            layer.gameObject.SetActive(false);
            var spray = UiButton("Spray", main.transform);
            spray.onClick.AddListener(() => main.SetIsButtonClicked(true));
            var interactable = spray.gameObject.AddComponent<InteractableButton>();
            Set(interactable, "_button", spray);
            Set(main, "_liquid", layer, "_button", interactable, "_maximumFillValue", 1f, "_maximumBubbleMaskHeight", 1f, "_fillingAnimationTime", 0.1f, "_releasingAnimationTime", 0.1f);
            Set(view, "_mainFlask", main);
            Bind(view);
        }

        // ---- helpers ----

        static Button UiButton(string name, Transform parent)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            go.AddComponent<Image>();
            return go.AddComponent<Button>();
        }

        static Collider Box(GameObject go, Vector3 size)
        {
            var box = go.AddComponent<BoxCollider>();
            box.size = size;
            return box;
        }

        // A machine view with its clickable and (unless it has its own) the standard progress view, filling quickly.
        static T Machine<T>(string name, Transform parent, bool standardProgress = true) where T : BaseMachineView
        {
            var view = Obj<T>(name, parent);
            StandardProgressView progress = null;
            if (standardProgress)
            {
                progress = Obj<StandardProgressView>("Progress", view.transform);
                Set(progress, "_fillingTime", 0.2f);
            }
            Set(view, "_progressView", progress);
            Set(view, "_clickable", Box(Obj<Transform>("Clickable", view.transform).gameObject, new Vector3(2f, 2f, 1f)).gameObject.AddComponent<ClickableMonoBehaviour>());
            return view;
        }

        internal static T Obj<T>(string name, Transform parent, Vector3 position = default) where T : Component
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        internal static T Bind<T>(T component, BindTypes bindType = BindTypes.Self) where T : Component
        {
            var binding = component.GetComponent<ZenjectBinding>() ?? component.gameObject.AddComponent<ZenjectBinding>();
            binding.Components = binding.Components.Append(component).ToArray();
            binding.BindType = bindType;
            return component;
        }

        // A [Serializable] data object of the game with the given field values (name, value, name, value ...).
        internal static T New<T>(params object[] fields)
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            Set(o, fields);
            return o;
        }

        internal static void Set(object target, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
            {
                var name = (string)fields[i];
                FieldInfo f = null;
                for (var t = target.GetType(); t != null && f == null; t = t.BaseType)
                    f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f == null) throw new MissingFieldException(target.GetType().Name, name);
                f.SetValue(target, fields[i + 1]);
            }
        }
    }

    /// <summary>
    /// Plays an animator controller asset's part for one Animator (the engine stand-in keeps states and parameters but
    /// has no state machine): transitions on a bool or a trigger, clips with a length that move on to a next state when
    /// they end, and the clips' animation events (at the start, while playing, at the end).
    /// </summary>
    public class AnimatorGraph : MonoBehaviour
    {
        public Animator Animator;
        readonly List<(string from, string param, bool trigger, bool value, string to)> _transitions = new List<(string, string, bool, bool, string)>();
        readonly Dictionary<string, (float length, string next, Action onEnd, Action onStart, Action<float> during)> _clips =
            new Dictionary<string, (float, string, Action, Action, Action<float>)>();
        string _state;
        float _time;

        public AnimatorGraph Entry(string state) { Animator.Play(state); _state = state; return this; }
        /// <summary>From a state (null: any other state) to another when a bool has a value or a trigger is set.</summary>
        public AnimatorGraph On(string from, string param, bool trigger, bool value, string to) { _transitions.Add((from, param, trigger, value, to)); return this; }
        public AnimatorGraph Clip(string state, float length, string next, Action onEnd, Action onStart = null, Action<float> during = null)
        {
            _clips[state] = (length, next, onEnd, onStart, during);
            return this;
        }

        void Update()
        {
            foreach (var (from, param, trigger, value, to) in _transitions)
            {
                if (_state == to || (from != null && _state != from) || Animator.GetBool(param) != value) continue;
                if (trigger) Animator.ResetTrigger(param);
                Enter(to);
                return;
            }
            if (_state == null || !_clips.TryGetValue(_state, out var clip)) return;
            _time += UnityEngine.Time.deltaTime;
            clip.during?.Invoke(Mathf.Clamp01(_time / clip.length));
            if (_time < clip.length) return;
            var state = _state;
            Enter(clip.next);
            _clips[state].onEnd?.Invoke();
        }

        void Enter(string state)
        {
            Animator.Play(state);
            _state = state;
            _time = 0f;
            if (_clips.TryGetValue(state, out var clip)) clip.onStart?.Invoke();
        }
    }
}
