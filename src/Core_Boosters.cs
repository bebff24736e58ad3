/*
 * Tracks a pending booster chosen by the player and applies it to a tapped cell. useBooster either
 * shuffles at once or arms the booster, disabling swipe input for every booster except Swipe,
 * which is flagged multipoint. applyBoosterToPointIfCan then runs the booster callbacks inside an
 * animation calculation, followed by fall-down and detonation. When animation calculation ends,
 * the pending state is cleared.
 */
using System.Collections.Generic;

public class Core_Boosters {
    ShuffleMatch3Core core;

    public bool hasNextBooster;
    public bool isNextBoosterMultipoint;
    public Booster nextBoosterId;
    public List<Booster> starting_boosters;

    public Core_Boosters() { }

    public void init(ShuffleMatch3Core core) { this.core = core; }

    /// <summary>
    /// A single-point booster is one that is pending and not multipoint, which here rules out only
    /// Swipe.
    /// </summary>
    public bool shouldApplySinglePointBooster {
        get { return hasNextBooster && !isNextBoosterMultipoint; }
    }

    public bool doesActiveBoosterAllowNotMatchingMoves {
        get { return hasNextBooster && nextBoosterId == Booster.Swipe; }
    }

    public bool doesActiveBoosterHasNoMoveSubtracting {
        get { return hasNextBooster && nextBoosterId == Booster.Swipe; }
    }

    public void setStartingBooster(List<Booster> list) {
        starting_boosters = list;
        if (starting_boosters == null) {
            starting_boosters = new List<Booster>();
        }
    }

    public void markActiveBoosterAsUsed() {
        hasNextBooster = false;
        isNextBoosterMultipoint = false;
    }

    bool canApplyBooster(Cell cell) {
        // The same test drives both applying and listing, so the listed points are exactly those a
        // tap would accept.
        return Cell.hasFruit(cell) && Cell.canSwipeCell(cell) && Cell.getCellColor(cell) > 0;
    }

    public void applyBoosterToPointIfCan(PointPtr point) {
        if (point != null) {
            var cell = core.algorithm.table.getCell(point);
            if (cell != null && canApplyBooster(cell)) {
                // The flag drops before the booster is applied, but nextBoosterId and
                // isNextBoosterMultipoint stay until markActiveBoosterAsUsed.
                hasNextBooster = false;
                applyBooster(point, nextBoosterId);
            }
        }
    }

    public List<Point> getPointsEligibleForBooster() {
        List<Point> res = new List<Point>();
        core.algorithm.table.forEach(delegate (Cell cell, Point point) {
            if (canApplyBooster(cell)) {
                res.Add(point);
            }
        });
        return res;
    }

    void findBoosterAndApply(Point point, Booster booster) {
        // Callbacks are tried in order, and the first one returning true stops the search. If none
        // returns true, nothing is applied.
        foreach (var boosterCallback in core.algorithm.getBoosterCallback) {
            if (boosterCallback(point, booster)) break;
        }
    }

    void applyBooster(Point point, Booster booster) {
        // Order matters here. The click point is cleared, the calculation is started and
        // detonation is prepared before the booster edits the table; fall-down then runs before
        // detonation starts.
        core.input.setClickPoint(null);
        core.gameRunner.startAnimationCalculation();
        core.detonation.prepareForDetonation(StateTags.Fusion);

        findBoosterAndApply(point, booster);
        core.fallDown.fallDown();

        finishBoosterUsage();
    }

    void finishBoosterUsage() {
        core.detonation.startDetonation(false, false, false);
    }

    public void useBooster(Booster booster_id) {
        if (booster_id == Booster.Shuffle) {
            useShuffleBooster();
            return;
        }

        core.input.setClickPoint(null);
        if (booster_id != Booster.Swipe) {
            core.input.disableSwipe();
        }
        hasNextBooster = true;
        nextBoosterId = booster_id;
        isNextBoosterMultipoint = false;
        if (booster_id == Booster.Swipe) {
            isNextBoosterMultipoint = true;
        }
    }

    public void useShuffleBooster() {
        core.detonation.prepareForDetonation(StateTags.Fusion);
        core.shuffle.shuffle(true, true);
    }

    public void onAnimationCalculationEnded() {
        markActiveBoosterAsUsed();
    }
}
