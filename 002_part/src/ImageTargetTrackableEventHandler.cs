/// <summary>
/// Shows and hides the child content of a tracked image target as its tracking state changes. Start
/// registers the component with the TrackableBehaviour on the same GameObject, and that behaviour
/// then reports each state change to OnTrackableStateChanged. A found state switches on descendants
/// whose names appear in a fixed list, together with their direct children. Any other state
/// switches off every active direct child of the target. The public isBeingTracked flag follows the
/// same found and lost decisions.
/// </summary>
public class ImageTargetTrackableEventHandler : UnityEngine.MonoBehaviour, ITrackableEventHandler {
    /// <summary>
    /// True after a DETECTED, TRACKED or EXTENDED_TRACKED status and false after any other status;
    /// only this class writes it.
    /// </summary>
    public bool isBeingTracked;
    /// <summary>
    /// Cached once in Start; both log messages read its TrackableName.
    /// </summary>
    private TrackableBehaviour mTrackableBehaviour;
    private void Start() {
        // GetComponent searches only this GameObject. If no TrackableBehaviour is found, nothing
        // registers this handler, so the show and hide methods are never called through it.
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Unity objects compare as false when null or destroyed, so registration happens only with
        // a live component.
        if (mTrackableBehaviour) {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }
    /// <summary>
    /// previousStatus is ignored, so the choice depends only on newStatus. Going from TRACKED to
    /// EXTENDED_TRACKED, for example, runs OnTrackingFound again.
    /// </summary>
    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus) {
        if (newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED || newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED) {
            OnTrackingFound();
        } else {
            // Every status other than the three listed above counts as lost and hides the content.
            OnTrackingLost();
        }
    }
    private void OnTrackingFound() {
        isBeingTracked = true;
        // Passing true includes inactive objects, which is needed because a loss leaves content
        // inactive. The array also holds the target's own transform and is filled before any
        // activation in the loop below.
        UnityEngine.Transform[] transforms = GetComponentsInChildren<UnityEngine.Transform>(true);
        foreach (UnityEngine.Transform child in transforms) {
            // With extended tracking enabled, content that is still showing is skipped; content
            // hidden by a loss is matched below as usual.
            if (ImageTargetUIEventHandler.ExtendedTrackingIsEnabled && child.gameObject.activeInHierarchy) {
                // The check is made live inside the loop. Once an earlier match switches a parent
                // on, any descendant visited afterwards that is active itself reports
                // activeInHierarchy and is skipped.
                continue;
            }
            // Names are compared exactly and case-sensitively. An object whose name matches no
            // branch is left as it is, so a direct child hidden by a loss stays hidden unless its
            // name is listed. Some names appear in more than one branch ("Camera", "ch_hero",
            // "NET_JO", "daughter"); only the first matching branch runs, and that branch has the
            // same effect.
            string objectName = child.gameObject.name;
            // A matched object is activated together with its direct children only. Deeper
            // descendants show with it if they are active themselves or their own name matches a
            // branch.
            if (objectName == "hero_p1" || objectName == "word_tree_p1" || objectName == "pos_p1" || objectName == "cloud_p1" || objectName == "item_title_title_mesh_p1" || objectName == "net_catch butterflies" || objectName == "item_net_low:net_low_Item_nets" || objectName == "NET_JO" || objectName == "ch_hero" || objectName == "net_standby") {
                // Turns the matched object on. This only shows it if its ancestors are active too,
                // which holds for the target's own children.
                child.gameObject.SetActive(true);
                // childCount covers direct children only. For example, a "hero_p1" with three
                // children gets indices 0, 1 and 2 switched on, and their own children are not
                // touched here.
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.SetActive(true);
                }
            } else if (objectName == "cloud_p2" || objectName == "ForestAll_p2" || objectName == "end_pos_p2" || objectName == "butterfly_low_p2" || objectName == "butterfly_male_JO_p2" || objectName == "Camera" || objectName == "butterfly_low" || objectName == "butterfly_male_JO") {
                // Same handling as the branch above, for a different set of names.
                child.gameObject.SetActive(true);
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.SetActive(true);
                }
            } else if (objectName == "container_p3" || objectName == "butterfly_p3" || objectName == "butterfly(Clone)" || objectName == "show_1" || objectName == "show_2" || objectName == "show_3" || objectName == "show_4" || objectName == "show_5") {
                child.gameObject.SetActive(true);
                for (int j = 0; j < child.childCount; j++) {
                    child.GetChild(j).gameObject.SetActive(true);
                }
            } else if (objectName == "picture_puzzle_p4" || objectName == "polySurface3_p4" || objectName == "ch_grandpa_p4" || objectName == "CH_grandpa_jo_p4") {
                child.gameObject.SetActive(true);
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.SetActive(true);
                }
            } else if (objectName == "ForestAll_p5" || objectName == "ForestCity_p5" || objectName == "house_p5" || objectName == "cloud_p5") {
                // From here on, the branches set the active property instead of calling SetActive,
                // for both the object and its direct children.
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "house") {
                // Unlike every other branch, "house" switches on only itself. Its children show
                // only if they are active already or their own names match.
                child.gameObject.active = true;
            } else if (objectName == "net_p6" || objectName == "butterfly_corpse_p6" || objectName == "butterfly_P6(Clone)") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "dad_paintings_p7" || objectName == "grandpa_picture_p7" || objectName == "ch_dad_p7" || objectName == "Plane_p7" || objectName == "ch_hero_p7") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "ForestAll_p8" || objectName == "ForestCity_p8" || objectName == "cityAll_P8" || objectName == "house_p8" || objectName == "pocket_watch_p8" || objectName == "city1_p8" || objectName == "forest1_p8" || objectName == "forest_city1_p8" || objectName == "door_jo01_p8" || objectName == "Camera") {
                // "Camera" in this list never leads here, because the earlier branch that also
                // lists "Camera" is checked first.
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "DarkCircle01_Loop_p9" || objectName == "RocketFire01_p9" || objectName == "RedFlareFX_Loop_p9" || objectName == "ch_hero_p9" || objectName == "city_section_p9") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "no_map_frame_p10" || objectName == "ch_son_p10" || objectName == "ch_daughter_p10") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "In" || objectName == "Out" || objectName == "window" || objectName == "herpops" || objectName == "Butterfly_In" || objectName == "door_jo01" || objectName == "Cube") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "butterfly_P12" || objectName == "Boy_P12" || objectName == "ch_hero") {
                // "ch_hero" is caught by the first branch, so for that name only "butterfly_P12"
                // and "Boy_P12" reach this one.
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "cloud_P13" || objectName == "ForestAll_P13" || objectName == "ForestCity_P13" || objectName == "house_P13" || objectName == "Rotation_obj_P13" || objectName == "butterfly_P13" || objectName == "door_jo02_P13" || objectName == "Directional light") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "butterfly_P14" || objectName == "single_tree_P14" || objectName == "scr") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "nose_p15" || objectName == "noseflute_P15" || objectName == "Light_P15" || objectName == "1_P15" || objectName == "2_P15" || objectName == "3_P15" || objectName == "polySurface11_P15" || objectName == "polySurface12_P15") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "ch_fairy_P16") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "butterfly" || objectName == "butterflySwarm" || objectName == "BoidController" || objectName == "BoidTarget" || objectName == "butterfly_tree" || objectName == "butterfly_tree1" || objectName == "butterfly_tree2" || objectName == "Boy" || objectName == "net_catch butterflies" || objectName == "item_net_low:net_low_Item_nets" || objectName == "NET_JO" || objectName == "joint1" || objectName == "joint2" || objectName == "code" || objectName == "Particle1" || objectName == "Particle2") {
                // "net_catch butterflies", "item_net_low:net_low_Item_nets" and "NET_JO" match the
                // first branch before this one; the other names here are new.
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "Boy_P19" || objectName == "ch_Hero_jo_P19" || objectName == "net_play_child_P19" || objectName == "item_net_low_P19") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "ch_butterfly_combination" || objectName == "ch_butterfly_com_jo") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "seed_big" || objectName == "Q_P21" || objectName == "shell_000_mesh" || objectName == "shel_mesh" || objectName == "item_shell:model" || objectName == "shell001_mesh" || objectName == "shell002_mesh" || objectName == "shell003_mesh" || objectName == "shell004_mesh" || objectName == "shell005_mesh" || objectName == "shell006_mesh" || objectName == "shell007_mesh" || objectName == "shell008_mesh" || objectName == "shell009_mesh" || objectName == "item_fur_seed:seed_mesh_grp" || objectName == "item_fur_seed1:seed_mesh_grp" || objectName == "item_fur_seed2:seed_mesh_grp" || objectName == "item_fur_seed3:seed_mesh_grp" || objectName == "item_fur_seed4:seed_mesh_grp" || objectName == "item_fur_seed5:seed_mesh_grp" || objectName == "item_fur_seed6:seed_mesh_grp" || objectName == "item_fur_seed7:seed_mesh_grp" || objectName == "item_fur_seed8:seed_mesh_grp" || objectName == "item_fur_seed9:seed_mesh_grp") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "Seed1_P22" || objectName == "Seed2_P22" || objectName == "Seed3_P22" || objectName == "Seed4_P22" || objectName == "Seed5_P22" || objectName == "Seed6_P22" || objectName == "Script_P22") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "six_books_p23" || objectName == "Camera") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "ch_heropos_P25" || objectName == "ch_daughter_P25" || objectName == "ch_mom_P25" || objectName == "ch_son_P25" || objectName == "pos_P25" || objectName == "herbivorous_low_P25" || objectName == "house_P25") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "ch_daughter_P26" || objectName == "butterfly_low_P26" || objectName == "butterfly_male_P26" || objectName == "joint_grp_constrain_P26") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "mom" || objectName == "ch_mom" || objectName == "ch_mom_jo" || objectName == "ch_son" || objectName == "son" || objectName == "heropos" || objectName == "ch_heropos" || objectName == "daughter" || objectName == "ch_daughter" || objectName == "trage" || objectName == "Plane") {
                // "ch_heropos", "daughter" and "ch_daughter" also appear in the next branch, which
                // they never reach.
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            } else if (objectName == "ch_hero" || objectName == "ch_Hero_jo" || objectName == "ch_dad" || objectName == "ch_dad_jo" || objectName == "ch_grandpa" || objectName == "CH_grandpa_jo" || objectName == "ch_heropos" || objectName == "daughter" || objectName == "ch_daughter" || objectName == "grandpa_picture" || objectName == "dad_paintings" || objectName == "no_map_frame") {
                child.gameObject.active = true;
                for (int i = 0; i < child.childCount; i++) {
                    child.GetChild(i).gameObject.active = true;
                }
            }
        }
        // Reads the cached TrackableBehaviour, so this runs after Start has set it.
        UnityEngine.Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
    }
    /// <summary>
    /// Undoes the found state by hiding content rather than destroying it, so a later found state
    /// can switch the same objects back on.
    /// </summary>
    private void OnTrackingLost() {
        isBeingTracked = false;
        // Passing false leaves out inactive objects, which are already hidden and need no change.
        // The target's own transform is included, but the parent test below excludes it.
        UnityEngine.Transform[] transforms = GetComponentsInChildren<UnityEngine.Transform>(false);
        foreach (UnityEngine.Transform child in transforms) {
            // Only the target's direct children are deactivated; the target itself stays active.
            // Deeper descendants keep their own state and are hidden with their parent, so they
            // show again when OnTrackingFound switches that parent back on.
            if (child.parent == transform) {
                // Hiding the direct child also hides every descendant below it in the hierarchy,
                // without changing their own active flags.
                child.gameObject.active = false;
            }
        }
        // The same log format as on found, with "lost" in place of "found".
        UnityEngine.Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }
}
