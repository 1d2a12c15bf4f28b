/*
 * Builds the play scene and its resources in code: Register creates blank materials and prefabs
 * under an inactive root kept across loads, and hands Build to the host as the builder for "main".
 * Build makes the camera, the ball ("role"), the tower and the UI canvas, filling script fields
 * and button listeners as it goes. The tower is a Cylinder of 25 wall items, each a ring of twelve
 * 30° segments whose "Trigger" sits at Gap(n), with per-item obstacles at the gap, 48° past it or
 * opposite it. Box, At and Plate divide sizes and offsets by the parent's lossyScale, so the sizes
 * they are given are world units.
 */
using System;
using RENLAVO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene file and Resources folder would hold: the scene "main" (tower, ball, camera,
/// title and game UI) and blank placeholder prefabs and materials, all without art.
/// </summary>
public static class Scene
{
    // The tower: wall items are 1 unit apart (Cylinder scale y 10 times the 0.1 step), the top one at
    // y 28 (CylinderCopy scale y 60: 60 / 20 - 0.2 = 2.8). The ball stays at x 0, z -R, on the ring.
    public const int Items = 25;
    public const float R = 1f;                    // ring radius (world)
    const float SegWidth = 0.536f;                // 2 R tan 15°: twelve 30° segments
    const float SegDepth = 0.6f, SegHeight = 0.1f;
    /// <summary>
    /// Item n sits at local y 60 / 20 - 0.2 - 0.1 n = 2.8 - 0.1 n, which the Cylinder's y scale of
    /// 10 turns into world y 28 - n.
    /// </summary>
    const float CopyScaleY = 60f;

    /// <summary>
    /// The inactive root that every prefab hangs under; it is static so a second Register can
    /// destroy the old one before making a new one.
    /// </summary>
    static GameObject prefabs;

    /// <summary>
    /// Registers the resources and the scene "main" with the host.
    /// </summary>
    public static void Register()
    {
        RegisterResources();
        Host.RegisterScene("main", Build);
    }

    /// <summary>
    /// Local angle (degrees) of the gap of wall item n. The ball sits at world angle 0; a drag of
    /// 30 pixels turns the tower by 24°. Items 0-2 line up (three gaps in a row), item 3 gets smashed,
    /// then each item needs one more "drag 30"; after the glass item (18) the angle repeats once.
    /// </summary>
    public static float Gap(int n)
    {
        // Example: Gap(0) = -24, Gap(3) = Gap(4) = -48, Gap(5) = -72, Gap(18) = -384, Gap(19) =
        // -384 again and Gap(24) = -504.
        if (n <= 2) return -24;
        if (n <= 4) return -48;
        if (n <= 18) return -24 * (n - 2);
        return -24 * (n - 3);
    }

    // ---------------------------------------------------------------- helpers

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        // worldPositionStays false keeps the local values as given, so the localScale and
        // localPosition set by callers are relative to the parent.
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    static GameObject UI(string name, Transform parent, params Type[] components)
    {
        // Canvas objects need a RectTransform, so it is given at creation instead of the plain
        // Transform.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    static Material Mat(string name) { return new Material { name = name }; }

    // a box of world size `size`, its centre `y` above the parent's origin
    static GameObject Box(Transform parent, string name, Vector3 size, float y, params Type[] components)
    {
        var go = Make(name, parent, components);
        var s = parent.lossyScale;
        // Dividing by lossyScale turns world sizes into local ones: under a wall item of world
        // scale (5, 35, 5), a 0.3 cube gets local scale (0.06, 0.3 / 35, 0.06).
        go.transform.localScale = new Vector3(size.x / s.x, size.y / s.y, size.z / s.z);
        // The y offset is divided the same way, so y is in world units too; the box stays centred
        // on the parent's axis in x and z.
        go.transform.localPosition = new Vector3(0, y / s.y, 0);
        return go;
    }

    // an empty pivot on the ring of a wall item at a local angle
    static Transform At(Transform item, string name, float angle, params Type[] components)
    {
        var go = Make(name, item, components);
        float a = angle * Mathf.Deg2Rad, sx = item.lossyScale.x;
        // In world units from the item's axis, angle 0 gives (0, 0, -R), where the ball is, and 90
        // gives (R, 0, 0); z is divided by the x scale, so this holds when the item's x and z
        // scales are equal, as the 5 used here is.
        go.transform.localPosition = new Vector3(R * Mathf.Sin(a) / sx, 0, -R * Mathf.Cos(a) / sx);
        // Turning by -angle makes the pivot's local -z point outward through its ring point, so
        // children placed along that axis sit the same way on any segment.
        go.transform.localRotation = Quaternion.Euler(0, -angle, 0);
        return go.transform;
    }

    // a plate the size of a ring segment, its centre y above the ring
    static GameObject Plate(Transform parent, string name, Transform item, float angle, float y, params Type[] components)
    {
        var pivot = At(item, name, angle);
        // A group parent such as GlassWall or TriggerDragons takes the pivot with its world pose
        // kept; the scaling below still divides by the item's scale, which fits only parents with
        // no scale of their own under the item, like those two.
        if (parent != item) pivot.SetParent(parent, true);
        var s = item.lossyScale;
        // Each plate is SegWidth × SegHeight × SegDepth in world units, e.g. local x 0.536 / 5 ≈
        // 0.107 under an item.
        pivot.localScale = new Vector3(SegWidth / s.x, SegHeight / s.y, SegDepth / s.z);
        // Added after the scale is set and divided by the item's y scale, so y is a world height
        // above the ring.
        pivot.localPosition += new Vector3(0, y / s.y, 0);
        foreach (var t in components) pivot.gameObject.AddComponent(t);
        return pivot.gameObject;
    }

    // a ring segment (Wall, Trigger or a glass piece): a unit box in its transform
    static GameObject Segment(Transform parent, string name, Transform item, float angle, float y = 0)
    {
        return Plate(parent, name, item, angle, y, typeof(MeshCollider), typeof(DestoryCollide_Child));
    }

    // segments i (0 = the gap "Trigger", 1..11 "Wall") at gap + 30 i
    static void Ring(Transform item, float gap, int from, int to)
    {
        // Segment i lies 30 i degrees past the gap, so indices 0-11 close the ring; splitting a
        // ring into two calls, as items 6 and 21 do, only changes which children come between the
        // two runs.
        for (int i = from; i <= to; i++)
            Segment(item, i == 0 ? "Trigger" : "Wall", item, gap + 30 * i);
    }

    static Transform NewItem(Transform parent, string name, int n)
    {
        // Children are made in a fixed order: WallShow is child 0, so child indices used later,
        // such as 5 for the bomb or 1 for the disc, count from it.
        var item = Make(name, parent, typeof(DestoryCollider)).transform;
        // Under the Cylinder's (1, 10, 1) this gives each item a world scale of (5, 35, 5), the
        // divisor for every size placed below it.
        item.localScale = new Vector3(5, 3.5f, 5);
        item.localPosition = new Vector3(0, CopyScaleY / 20 - 0.2f - n * 0.1f, 0);
        Make("WallShow", item, typeof(MeshRenderer), typeof(ChangeMaterials));
        return item;
    }

    // an obstacle the ray kills on: named zhangai, tagged ZhangAi
    static GameObject Zhangai(Transform parent, bool colours = false)
    {
        var go = Box(parent, "zhangai", new Vector3(0.35f, 0.3f, 0.35f), 0.2f,
            typeof(MeshRenderer), typeof(MeshCollider), typeof(DestoryCollide_Child));
        // The ZhangAi tag is what marks this box as deadly; the colours flag adds ChangeMaterials
        // only for the Obstacle groups.
        go.tag = "ZhangAi";
        if (colours) go.AddComponent<ChangeMaterials>();
        return go;
    }

    // zhangai + jian, as ChangeMaterials reads them
    static Transform Obstacle(Transform item, string name, float angle)
    {
        var g = At(item, name, angle);
        Zhangai(g, true);
        Make("jian", g);
        return g;
    }

    // a pick-up or trap hanging above a gap (trigger collider)
    // a needle that NewObstacle animates by its name; the ball dies on touching it
    static void Needle(Transform parent, string name, float height)
    {
        var needle = Make(name, parent, typeof(NewObstacle));
        // The scale is local and not divided: under a plain pivot (world y 35) a height of 0.01
        // gives 0.35 world units, as 0.5 does under item 14's pivot squashed to 0.02.
        needle.transform.localScale = new Vector3(0.06f, height, 0.06f);
        needle.AddComponent<BoxCollider>().isTrigger = true;
        needle.tag = "ZhangAi";
    }

    static GameObject Above(Transform item, string name, float angle, string tag, params Type[] components)
    {
        // The pivot carries the name plus "Pivot"; the box itself, 0.3 world units wide, hangs
        // with its centre 0.45 above the ring.
        var go = Box(At(item, name + "Pivot", angle), name, new Vector3(0.3f, 0.3f, 0.3f), 0.45f, components);
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Reuses a Button already on the object or adds one, so callers may pass plain UI objects.
    /// </summary>
    static void Listen(GameObject button, UnityEngine.Events.UnityAction action)
    {
        (button.GetComponent<Button>() ?? button.AddComponent<Button>()).onClick.AddListener(action);
    }

    // ---------------------------------------------------------------- resources

    static GameObject Prefab(string name, params Type[] components)
    {
        // The name becomes the resource path, e.g. "tan1" is loaded as "Prefabs/tan1".
        var go = Make(name, prefabs.transform, components);
        Host.RegisterResource("Prefabs/" + name, go);
        return go;
    }

    static void RegisterResources()
    {
        // prefabs live under an inactive root kept across loads: not in the scene, but Instantiate copies them active
        if (prefabs) UnityEngine.Object.DestroyImmediate(prefabs);
        prefabs = new GameObject("PrefabAssets");
        prefabs.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(prefabs);

        foreach (var c in new[] { 10, 20, 30, 40, 50 })
        {
            // For c = 10 this registers Color10, Color11, Color12, Color13 and Color19, then
            // ColorGreen10 and MAT_8BTSquareGlowTan10; the materials carry nothing but their
            // names.
            foreach (var o in new[] { 0, 1, 2, 3, 9 }) Host.RegisterResource("Materials/Color" + (c + o), Mat("Color" + (c + o)));
            Host.RegisterResource("Materials/ColorGreen" + c, Mat("ColorGreen" + c));
            Host.RegisterResource("Materials/MAT_8BTSquareGlowTan" + c, Mat("MAT_8BTSquareGlowTan" + c));
        }
        foreach (var n in new[] { 56, 57, 58 }) Host.RegisterResource("Materials/Color" + n, Mat("Color" + n));
        for (int i = 0; i <= 10; i++) Host.RegisterResource("Materials/ColorRole" + i, Mat("ColorRole" + i));
        Host.RegisterResource("Materials/BallColor", Mat("BallColor"));
        Host.RegisterResource("Materials/ZhangAiRole", Mat("ZhangAiRole"));

        foreach (var n in new[] { "Blood1", "Missile" }) Prefab(n);
        // Sound prefabs get an AudioSource, the component GamePool.Play looks up and starts.
        foreach (var n in new[] { "MusicLaser 1", "MusicStorm", "MusicWaterFall", "MusicBomb", "MusicGlass", "MusicLaser",
            "MusicLightning", "MusicRoleDeath", "Music跳", "Music无敌撞", "Music死亡", "Music成功", "Music按钮", "Music僵尸",
            "Music骨头", "MusicBombdidi" })
            Prefab(n, typeof(AudioSource));
        foreach (var n in new[] { "WallParticle", "WallParticleGlass", "WallParticlemutiao", "xiaoqiusuipian", "xiaoqiusuipianGlass" })
            Prefab(n, typeof(ParticleSystem), typeof(ParticleSystemRenderer));
        Prefab("RoleLiZi1", typeof(ParticleSystem));
        for (int i = 1; i <= 5; i++)
            Make("particle", Prefab("tan" + i).transform, typeof(ParticleSystem), typeof(ParticleSystemRenderer));

        // These two UI prefabs are registered by hand because Prefab would create them without a
        // RectTransform.
        var score = UI("Score", prefabs.transform, typeof(Text));
        Host.RegisterResource("Prefabs/Score", score);
        var unlock = UI("unlockPanel", prefabs.transform, typeof(Image));
        UI("Text", unlock.transform, typeof(Text));
        Host.RegisterResource("Prefabs/unlockPanel", unlock);

        var boom = Prefab("BoomText", typeof(TextMesh), typeof(BoomText));
        Make("bomb", boom.transform);
        // bomb starts active, explosion and smoke inactive.
        Make("explosion", boom.transform).SetActive(false);
        Make("smoke", boom.transform).SetActive(false);

        for (int i = 1; i <= 3; i++)
            Make("model", Prefab("Dragon" + i, typeof(XiaoHuoLong)).transform, typeof(Animator));

        // a bolt of lightning: deadly while its collider lives (1.3 s); sizes in its wall item's scale (5, 35, 5)
        var bolt = Prefab("LeiLiZi");
        bolt.tag = "ZhangAi";
        var boltBox = bolt.AddComponent<BoxCollider>();
        boltBox.isTrigger = true;
        // Divided by (5, 35, 5) so the collider measures 0.3 × 0.6 × 0.3 world units once the bolt
        // sits at that scale.
        boltBox.size = new Vector3(0.3f / 5, 0.6f / 35, 0.3f / 5);
        Make("particle", bolt.transform, typeof(ParticleSystem));

        // the wall CreateNewWall puts under a revived ball: its gap 48° left of the ball (a "drag 60" away)
        var wall = Make("wallItem0", prefabs.transform, typeof(DestoryCollider)).transform;
        wall.localScale = new Vector3(5, 35, 5);   // the size it gets under the Cylinder, for the segment sizes
        Make("WallShow", wall, typeof(MeshRenderer), typeof(ChangeMaterials));
        // Segments are sized and placed while the root is at (5, 35, 5); the root then goes back
        // to scale one, so their local scales and positions keep the division by 5 and 35.
        Ring(wall, -48, 0, 11);
        wall.localScale = Vector3.one;
        Host.RegisterResource("Prefabs/wallItem0", wall.gameObject);
    }

    // ---------------------------------------------------------------- the scene

    static void Build()
    {
        var dd = Make("DontDestroy", null, typeof(DontDestroy)).GetComponent<DontDestroy>();
        dd.guanqiaCount = Items;        // one progress step per wall item
        // GameObject.Find sees only active objects; while one named DontDestroyReal is active, a
        // repeated build makes no second one.
        if (GameObject.Find("DontDestroyReal") == null) Make("DontDestroyReal", null, typeof(DontDestroyReal));

        // 28, the world y of wall item 0's ring; the camera goes 3.8 above it and the ball 1.3
        // above it.
        float top = 10 * (CopyScaleY / 20 - 0.2f);
        var cam = Make("3DCamera", null, typeof(Camera), typeof(Skybox), typeof(CameraColor));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, top + 3.8f, -6);
        // Pitched 20° down from (0, 31.8, -6) toward the top of the tower.
        cam.transform.rotation = Quaternion.Euler(20, 0, 0);
        Make("Light", cam.transform);
        Make("Stars", cam.transform).SetActive(false);

        BuildRole(top);
        BuildTower();
        var copy = Make("CylinderCopy", null, typeof(MeshRenderer), typeof(ChangeMaterials));
        copy.transform.localScale = new Vector3(1.4f, CopyScaleY, 1.4f);

        // small effects in the world
        var decor = Make("Decor", null);
        var fade = Make("FadeOut", decor.transform, typeof(MeshRenderer), typeof(FadeInOut));
        fade.GetComponent<MeshRenderer>().sharedMaterial = Mat("Outline");
        var combine = Make("Combined", decor.transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(Combine_Test));
        // Each mesh filter, the combined one and both parts, gets a new empty mesh; the two parts
        // get different materials.
        combine.GetComponent<MeshFilter>().sharedMesh = new Mesh();
        for (int i = 0; i < 2; i++)
        {
            var part = Make("part" + i, combine.transform, typeof(MeshFilter), typeof(MeshRenderer));
            part.GetComponent<MeshFilter>().sharedMesh = new Mesh();
            part.GetComponent<MeshRenderer>().sharedMaterial = Mat("Part" + i);
        }

        BuildCanvas();
    }

    static void BuildRole(float top)
    {
        var role = Make("role", null, typeof(Rigidbody), typeof(MeshRenderer), typeof(Animator), typeof(BoxCollider),
            typeof(ChangeMaterials), typeof(BallRebound));
        // (0, 29.3, -1): above the ring point at angle 0 of the top item, whose ring is at world y
        // 28.
        role.transform.position = new Vector3(0, top + 1.3f, -R);
        role.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        Make("smash", role.transform).SetActive(false);
        Make("trail", role.transform, typeof(TrailRenderer), typeof(Trail)).SetActive(false);
        Make("shield", role.transform).SetActive(false);
        var halo = Make("halo", role.transform, typeof(ParticleSystem));
        Make("halo1", halo.transform, typeof(ParticleSystem));
        Make("halo2", halo.transform, typeof(ParticleSystem));
        // The halo root is deactivated after its children are made, so halo1 and halo2 stay active
        // themselves and show whenever halo is turned on.
        halo.SetActive(false);
    }

    static void BuildTower()
    {
        var cyl = Make("Cylinder", null, typeof(MouseControllView), typeof(DDTouchSingle)).transform;
        // Multiplies item heights by 10, so items placed 0.1 apart locally end up one world unit
        // apart.
        cyl.localScale = new Vector3(1, 10, 1);

        for (int n = 0; n < Items; n++)
        {
            string name = "wallItem" + n;
            // far is the point opposite the gap; for item 5, g = -72, so o = -24 and far = 108.
            float g = Gap(n), o = g + 48, far = g + 180;   // o: where a wrong "drag -30" puts the ball
            Transform item;
            if (n == 6)
            {
                // bomb: BoomWallItem hides its item's child 5
                item = NewItem(cyl, name, n);
                // Three segments, then boom and bomb, then the other nine: WallShow, Trigger and
                // two Walls take children 0-3, boom is child 4 and bomb child 5.
                Ring(item, g, 0, 2);
                Make("boom", item, typeof(BoomWallItem));
                Make("bomb", item, typeof(MeshRenderer));
                Ring(item, g, 3, 11);
                // The rocket's zhangai sits at o and gets BoomObstacle besides the usual obstacle
                // components.
                Zhangai(At(item, "rocket", o)).AddComponent<BoomObstacle>();
                continue;
            }
            if (n == 18)
            {
                // glass: one bounce breaks the whole item
                item = NewItem(cyl, name, n);
                // Only the Trigger is a plain segment here; the other eleven are glass, grouped
                // under GlassWall and tagged Glass.
                Ring(item, g, 0, 0);
                var glass = Make("GlassWall", item, typeof(Glass)).transform;
                // GlassWall has no scale of its own, so Plate's division by the item's scale still
                // gives glass pieces the size of a segment.
                for (int i = 1; i < 12; i++) Segment(glass, "glass", item, g + 30 * i).tag = "Glass";
                continue;
            }
            if (n == 21)
            {
                // hidden walls: the items below stay hidden until the ball lands on child 1, a disc under the ring
                item = NewItem(cyl, name, n);
                // The disc is child 1 because WallShow is child 0; 2.8 wide, it spans the ring's
                // inside, its centre 0.15 below the ring.
                var disc = Box(item, "Wall", new Vector3(2.8f, 0.05f, 2.8f), -0.15f, typeof(MeshCollider), typeof(HideAllWall));
                disc.tag = "HideAllWall";
                Ring(item, g, 0, 0);
                // A 0.2 × 0.3 × 0.05 box at o, its centre 0.5 above the ring.
                Box(At(item, "WenHaoPivot", o), "WenHao", new Vector3(0.2f, 0.3f, 0.05f), 0.5f, typeof(WenHao));
                Ring(item, g, 1, 11);
                continue;
            }

            item = NewItem(cyl, name, n);
            // Each remaining item gets a full ring and the cases below only add to it; items 0-3
            // and 24 have no case and stay plain rings.
            Ring(item, g, 0, 11);
            switch (n)
            {
                case 4:
                    // The group holds zhangai as child 0, with ChangeMaterials, and jian as child
                    // 1.
                    Obstacle(item, "ZhangAiGroup", o);
                    var egg = Above(item, "Egg", g, "Untagged", typeof(MeshRenderer), typeof(Egg));
                    Make("shell", egg.transform);
                    break;
                case 5:
                    Obstacle(item, "zhangaishuzhi", o);
                    // The dun box, tagged Protective, hangs above the gap.
                    Above(item, "dun", g, "Protective", typeof(NewObstacle));
                    break;
                case 7:
                    var laser = At(item, "Laser", far, typeof(LaserRays));
                    // The beam's BoxCollider comes from Box's component list and starts disabled,
                    // so the beam cannot be touched until something enables it.
                    var beam = Box(laser, "zhangai", new Vector3(0.1f, 0.1f, 0.3f), 0.2f, typeof(LineRenderer), typeof(BoxCollider));
                    beam.tag = "ZhangAi";
                    beam.GetComponent<BoxCollider>().enabled = false;
                    break;
                case 8:
                    // a pivot on the tower's axis turned so that its bolts (local z -0.21) strike the ring at angle o
                    var thunder = Make("thunder", item).transform;
                    thunder.localRotation = Quaternion.Euler(0, -o, 0);
                    Make("ThunderParticle", thunder, typeof(ThunderParticle));
                    break;
                case 9:
                    Make("model", At(item, "Dragon", far, typeof(Dragon)), typeof(Animator));
                    Make("model", At(item, "Decal1", far + 60, typeof(Dragon)), typeof(Animator));
                    break;
                case 10:
                    // planks over the gap that crumble when landed on
                    var dkgo = Plate(item, "DKGO", item, g, 0.1f, typeof(BoxCollider), typeof(NewObstacle));
                    dkgo.tag = "mutiao";
                    // Two planks, each holding one child "piece".
                    for (int i = 0; i < 2; i++) Make("piece", Make("plank" + i, dkgo.transform).transform);
                    var bone = At(item, "LRGo", far, typeof(NewObstacle), typeof(GuTouMusic), typeof(AudioSource));
                    Zhangai(bone);
                    break;
                case 11:
                    var needles = At(item, "needles", o);
                    Make("base", needles, typeof(MeshRenderer));
                    // A height of 0.01 under this unscaled pivot gives a world height of 0.35.
                    Needle(needles, "Needle", 0.01f);
                    Zhangai(At(item, "Txing", far, typeof(NewObstacle)));
                    break;
                case 12:
                    Zhangai(At(item, "shexian", far, typeof(NewObstacle)));
                    Zhangai(At(item, "penhuo", o, typeof(NewObstacle)));
                    break;
                case 13:
                    Zhangai(At(item, "Obstacleshexian", far, typeof(NewObstacle)));
                    Zhangai(At(item, "Unlockedpenhuo", o, typeof(NewObstacle)));
                    break;
                case 14:
                    var group = At(item, "needles", o);
                    // Squashing the pivot's y to 0.02 keeps the needle 0.35 high in the world: 35
                    // × 0.02 × 0.5.
                    group.localScale = new Vector3(1, 0.02f, 1);
                    Needle(group, "UnlockedNeedle", 0.5f);
                    Zhangai(At(item, "LulockedLg", far, typeof(NewObstacle)));
                    break;
                case 15:
                    var mubiao = Plate(item, "Obstaclemubiao", item, far, 0.1f, typeof(BoxCollider), typeof(NewObstacle));
                    for (int i = 0; i < 2; i++) Make("piece", Make("plank" + i, mubiao.transform).transform);
                    var wall = At(item, "ObstacleWall", o, typeof(NewObstacle));
                    Zhangai(wall);
                    Make("jian", wall);
                    break;
                case 16:
                    var hs = At(item, "hideshow", o, typeof(NewObstacle));
                    hs.tag = "HideOrShow";
                    // Replaces Zhangai's scale, so the box becomes 0.35 × 0.3 × 0.06 in world
                    // units, a thin plate.
                    Zhangai(hs).transform.localScale = new Vector3(0.07f, 0.3f / 35, 0.012f);
                    Make("jian", hs);
                    break;
                case 17:
                    var dragons = Make("TriggerDragons", item).transform;
                    for (int i = 1; i <= 3; i++)
                        Segment(dragons, "TriggerDragon", item, g + 30 * i, 0.1f).tag = "TriggerDragon";
                    break;
                case 19:
                    var dun = Above(item, "HideOrShowDun", g, "Untagged", typeof(HideOrShowDun));
                    // Its collider starts disabled and its shield child inactive.
                    dun.GetComponent<BoxCollider>().enabled = false;
                    Make("shield", dun.transform).SetActive(false);
                    // wallMove is built like a small wall item at o: DestoryCollider, a WallShow
                    // child, and an arm carrying a zhangai.
                    var mover = At(item, "wallMove", o, typeof(DestoryCollider), typeof(WallMove));
                    Make("WallShow", mover, typeof(MeshRenderer), typeof(ChangeMaterials));
                    Zhangai(Make("arm", mover).transform);
                    break;
                case 20:
                    // ZhangAiMove goes on the obstacle pivot, next to zhangai and jian.
                    Obstacle(item, "ZhangAiMove", o).gameObject.AddComponent<ZhangAiMove>();
                    At(item, "Woodenpile", far, typeof(WoodenpileObstrcet));
                    At(item, "WaterFall", far + 60, typeof(WaterFallMusic));
                    break;
                case 22:
                    Zhangai(At(item, "FloatSword", o, typeof(FloatSword)));
                    break;
                case 23:
                    // Tagged Zone, above the gap.
                    Above(item, "zone", g, "Zone", typeof(NewObstacle));
                    break;
            }
        }

        var final = Make("FinalItem", cyl, typeof(MeshRenderer), typeof(MeshCollider), typeof(ChangeMaterials));
        // Local y 2.8 - 2.5 = 0.3, world y 3: one unit below item 24 at world y 4.
        final.transform.localPosition = new Vector3(0, CopyScaleY / 20 - 0.2f - Items * 0.1f, 0);
        // World size (3, 0.2, 3) once the Cylinder's y scale of 10 applies.
        final.transform.localScale = new Vector3(3, 0.02f, 3);
    }

    static void BuildCanvas()
    {
        var canvas = UI("Canvas", null, typeof(Canvas)).transform;

        // title
        var start = UI("Start", canvas, typeof(TittleAnimation));
        // The title script's fields are filled directly with the objects made below.
        var title = start.GetComponent<TittleAnimation>();
        title.musicGo = UI("music", start.transform, typeof(Button));
        UI("off", title.musicGo.transform).SetActive(false);
        title.roleGo = UI("roleBtn", start.transform, typeof(Button));
        // a blank panel that choosing a role closes (RoleClick); the roles sit in ScrollView
        UI("unlockPanel", start.transform, typeof(Image));
        title.taptoStartGo = UI("taptoStart", start.transform, typeof(Image));
        title.xiaoqiuOld = UI("xiaoqiuOld", start.transform, typeof(Image));
        title.xiaoqiuNew = UI("xiaoqiuNew", start.transform, typeof(Image));
        title.scrollView = UI("ScrollView", start.transform);
        title.I1 = UI("I1", start.transform, typeof(Image));
        title.appBtn = UI("app", start.transform, typeof(Button));
        title.pinglunBtn = UI("pinglun", start.transform, typeof(Button));
        title.adBtn = UI("ad", start.transform, typeof(Button));
        title.shakeBtn = UI("shake", start.transform, typeof(Button));
        title.buyPanel = UI("buyPanel", start.transform);
        // Seven rows under the buy panel, each holding one item.
        for (int i = 0; i < 7; i++) UI("item" + i, UI("row" + i, title.buyPanel.transform).transform);
        title.buyText = UI("buyText", start.transform, typeof(Text));
        title.deleteFile = UI("deleteFile", start.transform, typeof(Button));
        title.tittleOldGo = UI("tittleOld", start.transform);
        title.tittleNewGo = UI("tittleNew", start.transform);
        // Eight letter images under each of the old and new titles.
        for (int i = 0; i < 8; i++)
        {
            UI("letter" + i, title.tittleOldGo.transform, typeof(Image));
            UI("letter" + i, title.tittleNewGo.transform, typeof(Image));
        }
        title.inputGQ = UI("inputGQ", start.transform, typeof(InputField)).GetComponent<InputField>();
        title.inputGQBtn = UI("inputGQBtn", start.transform, typeof(Button));
        // The button's listener is the title's own InputGQBtn method.
        Listen(title.inputGQBtn, title.InputGQBtn);
        UI("newSkin", start.transform, typeof(Image), typeof(Newskin));
        var tos = UI("TermsBtn", start.transform, typeof(MainAI));
        // Each of these buttons gets its own MainAI, whose method becomes that button's listener.
        Listen(tos, tos.GetComponent<MainAI>().OnTermOfService);
        var privacy = UI("PrivacyBtn", start.transform, typeof(MainAI));
        Listen(privacy, privacy.GetComponent<MainAI>().OnPrivacyPolicy);

        // roles: two groups (RoleManager) under one content; each group's child 0 marks role 0 / role 10
        var content = UI("Content", title.scrollView.transform).transform;
        for (int grp = 0; grp < 2; grp++)
        {
            var group = UI("Roles" + grp, content, typeof(RoleManager)).transform;
            UI("selected", group).SetActive(false);
            // Group 0 holds Role0-Role5 and group 1 Role6-Role10: the upper bound is 6 for the
            // first group and 11 for the second.
            for (int i = grp * 6; i < (grp == 0 ? 6 : 11); i++)
            {
                var r = UI("Role" + i, group, typeof(Image), typeof(RoleClick));
                UI("model", r.transform, typeof(Animator));
                UI("lock", r.transform, typeof(Image));
                // Each role gets model, lock and an inactive selected mark, and its click goes to
                // its own RoleClick.
                UI("selected", r.transform, typeof(Image)).SetActive(false);
                Listen(r, r.GetComponent<RoleClick>().RoleBtnClick);
            }
        }

        UI("UnLockPanel", canvas);

        // game
        var game = UI("Game", canvas).transform;
        UI("CurrentScore", UI("CurrentS", game).transform, typeof(Text));
        UI("BestScore", UI("BestS", game).transform, typeof(Text));
        var jindu = UI("jindu", game).transform;
        // The progress bar's image starts 370 to the left.
        UI("Image", UI("jindutiao", jindu).transform, typeof(Image)).transform.localPosition = new Vector3(-370, 0, 0);
        UI("Image", UI("Image", UI("MuBiaog", jindu).transform, typeof(Image)).transform, typeof(Image));
        var over = UI("GameOver", game, typeof(UIDepth));
        // GameOver gets depth order 5.
        over.GetComponent<UIDepth>().order = 5;
        UI("ContinueButton", over.transform, typeof(Button), typeof(ContinueBtn));
        var other = UI("OtherGo", game).transform;
        UI("Success", other, typeof(Text));
        var cont = UI("continue", other, typeof(Image), typeof(ContinueAnimation));
        UI("ring", cont.transform, typeof(Image));
        UI("Text", cont.transform, typeof(Text));
        var buttons = UI("gongnengBtn", other).transform;
        // role is looked up at each click, so the listener uses whatever active object of that
        // name exists then.
        Listen(UI("AgainBtn", buttons), () => GameObject.Find("role").GetComponent<BallRebound>().AgainBtn());
        Listen(UI("NextBtn", buttons), () => GameObject.Find("role").GetComponent<BallRebound>().NextBtn());
        UI("guangquanImg", other, typeof(Image));
        var tap = UI("TapToStart", other, typeof(Image), typeof(TapToStart));
        // Tapping TapToStart restarts the same way as AgainBtn.
        Listen(tap, () => GameObject.Find("role").GetComponent<BallRebound>().AgainBtn());
        UI("Text", UI("Completed", game).transform, typeof(Text));
    }
}
