/// <summary>
/// Puts the Default_* pieces into a game: their calculators, placers, combos, boosters and
/// start creator.
/// </summary>
public class StandartCombinations_AlgorithmExtension : AlgorithmExtension {
	/// <summary>
	/// Shared by all six Default_* handlers below and built from the core extension, so init must
	/// run before any of them is used.
	/// </summary>
	public ComboUtils comboUtils;
	public Default_NormalFruit normalFruit;
	public Default_Lines lines;
	public Default_Bomb bomb;
	public Default_SuperFruit superFruit;
	public Default_BonusScore bonusScore;
	public Default_StartingBoosters startingBoosters;

	public StandartCombinations_AlgorithmExtension(int extensionId) : base(extensionId) { }

	public override void init() {
		ShuffleMatch3Core core = algorithm.getExtension<ShuffleMatch3Core>(ShuffleMatch3Core.ID);
		comboUtils = new ComboUtils(core);
		normalFruit = new Default_NormalFruit(algorithm, comboUtils);
		lines = new Default_Lines(algorithm, comboUtils);
		bomb = new Default_Bomb(algorithm, comboUtils);
		superFruit = new Default_SuperFruit(algorithm, comboUtils);
		bonusScore = new Default_BonusScore(algorithm, comboUtils);
		startingBoosters = new Default_StartingBoosters(algorithm, comboUtils);

		// Each Add appends, so every list keeps the order written here: the calculators go normal,
		// line, bomb, super; the placers go super, bomb, line; the combo processors go super,
		// line, bomb.
		algorithm.fruitDetonationCalculators.Add(normalFruit.normalFruit);
		algorithm.fruitDetonationCalculators.Add(lines.lineFruit);
		algorithm.fruitDetonationCalculators.Add(bomb.bombFruit);
		algorithm.fruitDetonationCalculators.Add(superFruit.superFruit);
		algorithm.specialFruitPlacers.Add(superFruit.placeSuperInFigure);
		algorithm.specialFruitPlacers.Add(bomb.placeBombInFigure);
		algorithm.specialFruitPlacers.Add(lines.placeLineInFigure);
		algorithm.swipeComboProcessors.Add(superFruit.comboProcessor);
		algorithm.swipeComboProcessors.Add(lines.comboProcessor);
		algorithm.swipeComboProcessors.Add(bomb.comboProcessor);
		algorithm.addBoosterCallback(applyBooster);
	}

	/// <summary>
	/// Handles only the Bomb and Stripes boosters and returns true for them. It returns false for
	/// any other booster without touching the board.
	/// </summary>
	bool applyBooster(Point point, Booster booster) {
		if (booster == Booster.Bomb) {
			normalFruit.applyBombBooster(point);
			return true;
		}
		if (booster == Booster.Stripes) {
			lines.applyLineBooster(point);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Takes any fruit off the cell with the normal detonation; with use_replacement the
	/// replacement planned for the cell takes it.
	/// </summary>
	public void removePointFruitExtended(int delay, FigureDetonation info, Point point, bool use_replacement) {
		// The point must name a real cell, because getCell returns null for holes and off-board
		// points, and cell.fruit is read below.
		Cell cell = algorithm.table.getCell(point);
		Default_DetonateInfo detonation_info = new Default_DetonateInfo();
		// Without use_replacement this method leaves replacementFruit unset, so the cell
		// afterwards holds whatever the removal step left in detonation_info.
		if (use_replacement) {
			detonation_info.replacementFruit = info.getReplacementFruit(point);
		}
		normalFruit.removePointAsNormalFruit(delay, info, point, cell.fruit, detonation_info);
		// Runs after the removal, so a replacement fruit takes the cell only once the old fruit's
		// detonation has been planned.
		cell.fruit = detonation_info.replacementFruit;
	}
}
