/// <summary>
/// Enums the other scripts share: game and character states, swipe and tap directions, moves, hit
/// reactions, enemy kinds, upgrade pages and tutorial directions.
/// </summary>
public enum gameState { playing, levelCompleted, levelFailed };

public enum swipes { left, right, up, down, tapLeft, tapRight };

public enum kicks { LegMiddle3, SpecialLegUp, BackFlipHit, HandSpecialMiddle, FinishMoveHands, ToCenterPoint };

public enum HitReaction { OnStomockHeavy1, OncenterPoint, OnHeadHeavy3 };

public enum playercharacterState { alive, dead };

public enum enemycharacterState { idle, run, readytoHitPlayer, hitting };

public enum enemyType { _enemy1, _enemy2, _enemy3, _enemy4, _enemy5 };

public enum upgradePageList { jackets, glouses, strength, tattoos };

/// <summary>
/// tapRight = tap makes tapRight 0, so it compares equal to tap.
/// </summary>
public enum direcctionForTuto { tap, left, leftUp, right, rightUp, up, tapLeft, tapRight = tap };
