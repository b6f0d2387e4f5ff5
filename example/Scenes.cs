using UnityEngine;

/// <summary>
/// The two scenes, built in code with what the scripts look up or meet, and the values that
/// Unity's inspector would hold.
/// </summary>
public static class Scenes
{
    public const int GroundLayer = 8;

    public static void BuildMainScene()
    {
        MainManager main = Make("MainManager", 0, 0).AddComponent<MainManager>();
        main.maxHP = 5;
        main.originHP = 3;
        main.buyHP = 5;
        main.originRage = 0;
        main.BuyRage = 5;
        main.bossMaxHP = 10;
    }

    /// <summary>
    /// Ground from x -10 to 30 and from 34 on, with a pit between; bats along the way, the saw at
    /// 46 and the boss at 66.
    /// </summary>
    public static void BuildGameScene()
    {
        GameObject manager = Make("GameManager", 0, 0);
        manager.AddComponent<GameManager>();
        Transform batPos = Make("BatPos", 0, 0, manager.transform).transform;
        Make("1", 8, 1, batPos);
        Make("2", 14, 1, batPos);
        Make("3", 40, 1, batPos);
        Make("RepeatBatPos", 20, 1, manager.transform).AddComponent<RepeatSpawnBat>().spawnTime = 5;

        GameObject playerObj = Make("Player", 0, 0.5f);
        playerObj.tag = "Player";
        playerObj.AddComponent<Rigidbody2D>();
        Box(playerObj, 0.8f, 1, false);
        Make("PlayerSprite", 0, 0, playerObj.transform).AddComponent<Animator>();
        Make("JokerSprite", 0, 0, playerObj.transform).AddComponent<Animator>();
        Make("JokerEffectSprite", 0, 0, playerObj.transform);
        Make("foot", 0, -0.5f, playerObj.transform);
        Make("AttackPos", 0.5f, 0.1f, playerObj.transform);
        GameObject footBox = Make("FootAttackBox", 0, -0.5f, playerObj.transform);
        Box(footBox, 0.6f, 0.2f, true);
        footBox.AddComponent<FootAttackBox>().killJumpForce = 400;
        Player player = playerObj.AddComponent<Player>();
        player.moveSpeed = player.humanSpeed = 300;
        player.jokerSpeed = 450;
        player.jumpForce = 350;
        player.maxRage = 10;
        player.hurtRage = 1;
        player.attackRage = 2;
        player.footRayOffSet = 0.3f;
        player.footRayDis = 0.1f;
        player.groundLayer = 1 << GroundLayer;
        player.damageColdTime = 1;
        player.attackForce = 600;
        player.hurtSafeTime = 1.5f;
        player.jokerTime = 10;

        Ground(-10, 30);
        Ground(34, 90);
        Box(Make("SavePos", 2, 1), 1, 2, true).gameObject.AddComponent<SavePos>();
        Box(Make("SavePos", 36, 1), 1, 2, true).gameObject.AddComponent<SavePos>();

        GameObject sawRoot = Make("SawRoot", 46, 6);
        sawRoot.AddComponent<LineRenderer>();
        Make("Chain", 0, 0, sawRoot.transform);
        GameObject saw = Make("Saw", 0, -2, sawRoot.transform);
        saw.tag = "Saw";
        saw.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Box(saw, 1, 1, true);
        Box(saw, 1, 1, false);
        saw.AddComponent<Saw>().startDis = 5;

        Box(Make("BossMusic", 52, 1), 1, 4, true).gameObject.AddComponent<BossMusic>();

        GameObject bossObj = Make("Boss", 66, 1);
        bossObj.tag = "Boss";
        Animator anim = bossObj.AddComponent<Animator>();
        anim.events["Attack"] = "Dash";
        anim.events["Skill"] = "DoSkill";
        anim.events["Dart"] = "Dart";
        bossObj.AddComponent<SpriteRenderer>();
        Box(bossObj, 1.5f, 2, true);
        Rigidbody2D bossBody = bossObj.AddComponent<Rigidbody2D>();
        bossBody.gravityScale = 0;
        bossBody.drag = 5;
        Make("DartPos", 1, -0.5f, bossObj.transform);
        Box(Make("AttackBox", 0, 0, bossObj.transform), 2, 2, true).gameObject.AddComponent<BossAttackBox>();
        Boss boss = bossObj.AddComponent<Boss>();
        boss.speed = 150;
        boss.dashSpeed = 1000;
        boss.dartForce = 400;
        boss.dartColdTime = 3;
        boss.patrolMaxDis = 3;
        boss.patrolMinDis = -3;
        boss.attackDis = 8;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y);
        return obj;
    }

    static BoxCollider2D Box(GameObject obj, float width, float height, bool isTrigger)
    {
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    static void Ground(float from, float to)
    {
        GameObject ground = Make("Ground", (from + to) / 2, -0.5f);
        ground.layer = GroundLayer;
        Box(ground, to - from, 1, false);
    }
}
