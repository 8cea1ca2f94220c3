/*
 * Runs the whole app one frame at a time. It clamps the frame time, turns this frame's touches,
 * mouse clicks, keys and gamepad buttons into local flags, and then lets the code for the current
 * screen act on those flags. loopMainState selects one of ten screens (splash, main, credits,
 * stage select, item shop, coin shop, play, pause, game over, missions), and loopSubState moves
 * each screen through ENTER, UPDATE and EXIT. A screen's UPDATE only records its destination in
 * loopNewState and switches to EXIT. EXIT waits for the pressed button to release and for its
 * screen transition to report DONE, then writes loopMainState, loopSubState, loopPrevState and
 * loopNewState together. The black overlay bgBlackRenderer is shared by all screens, both as a
 * fade and, through its exact alpha, as a run-once guard, and asset sets are swapped only while it
 * is fully opaque.
 */
using Prime31;

public partial class LoopHandler : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Runs once per frame as a two-level state machine. loopMainState picks the screen, and
	/// loopSubState steps it through ENTER, UPDATE and EXIT. loopNewState holds the target screen
	/// while the exit fade plays, and loopPrevState records where the current screen came from.
	/// Input is gathered first into per-frame flags, and the screen logic below consumes them in
	/// the same frame.
	/// </summary>
	public virtual void Update()
	{
		// Every fade, glow, pulse and timer in this method advances by frameDelta rather than by
		// Time.deltaTime. They therefore stay in step, and they all slow down together once the
		// frame rate falls below 16 fps.
		float frameDelta = UnityEngine.Time.deltaTime;
		// Caps the step at 0.0625 s (1/16 s, about 16 fps). A long stall such as an app resume or
		// an asset load then advances fades and timers by at most one small step. For example, a
		// 0.5 s hitch moves a fade alpha by 0.0625 instead of 0.5, so the fade does not jump from
		// opaque to clear.
		if (frameDelta > 0.0625f)
		{
			// Worked example: at 10 fps, deltaTime is 0.1 s but only 0.0625 is added. The 1 alpha
			// per second menu fade-in needs 16 frames at this cap, so it takes 1.6 s of real time
			// instead of 1 s.
			frameDelta = 0.0625f;
		}
		// A negative interstitialTimer means the timer is idle. Only a value of zero or more
		// accumulates the clamped frame time.
		if (interstitialTimer >= 0)
		{
			// Nothing else in this method starts, stops or reads interstitialTimer; it only grows
			// here. A value of 0 set from outside therefore begins counting seconds of clamped
			// frame time, and any negative value holds it still.
			interstitialTimer += frameDelta;
		}
		// One ray and one hit are shared by every raycast in this frame. The ray is rebuilt from
		// the touch or mouse position before each use. hit only receives the out result, and its
		// contents are not read in this method.
		UnityEngine.Ray ray = new UnityEngine.Ray();
		UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
		// touchBeganFlag and touchHeldFlag are raised only by the touch path, never by the mouse
		// path. In the editor and on non-touch Windows they stay false, so there the tilt jump
		// rule near the end of play UPDATE can fire only through an explicit jump flag.
		bool touchBeganFlag = false;
		bool touchHeldFlag = false;
		// All button flags are locals reset to false every frame. The input code below raises each
		// one at most, and the screen logic later in this same call consumes it. A press therefore
		// never carries over into the next frame or onto the next screen.
		bool buttonGPlusCloseFlag = false;
		bool buttonGPlusSignInFlag = false;
		bool buttonStartFlag = false;
		bool buttonMoreGamesFlag = false;
		bool buttonSocialGamingFlag = false;
		bool buttonCreditsFlag = false;
		bool buttonQuitFlag = false;
		bool buttonBack01Flag = false;
		bool buttonRunBeginnerFlag = false;
		bool buttonRunAdvancedFlag = false;
		bool buttonShopFlag = false;
		bool buttonFreeCoinsFlag = false;
		bool buttonBack02Flag = false;
		bool buttonRemoveAdsFlag = false;
		bool buttonMusicOnFlag = false;
		bool buttonSoundOnFlag = false;
		bool buttonHowToOnFlag = false;
		bool buttonClearDataFlag = false;
		bool buttonResume01Flag = false;
		bool buttonMenu01Flag = false;
		bool buttonPauseFlag = false;
		bool buttonResume02Flag = false;
		bool buttonActionJumpFlag = false;
		bool buttonActionShootFlag = false;
		bool buttonActionMoveLeftFlag = false;
		bool buttonActionMoveRightFlag = false;
		bool buttonLifeUpInGameFlag = false;
		bool buttonInvincibilityInGameFlag = false;
		bool buttonMegabombInGameFlag = false;
		bool buttonRetryFlag = false;
		bool buttonMenu02Flag = false;
		bool buttonShop02Flag = false;
		bool buttonResume03Flag = false;
		// The five coin-pack flags are raised only on the coin shop screen. There each one maps to
		// one purchase ID or, in the editor, to one fixed coin amount.
		bool buttonCoinsPurchase01Flag = false;
		bool buttonCoinsPurchase02Flag = false;
		bool buttonCoinsPurchase03Flag = false;
		bool buttonCoinsPurchase04Flag = false;
		bool buttonCoinsPurchase05Flag = false;
		// Item flags 01 to 11 follow the shop's two pages: 01 to 06 are on the first page and 07
		// to 11 on the second, and the extender button switches between them.
		bool buttonItemPurchase01Flag = false;
		bool buttonItemPurchase02Flag = false;
		bool buttonItemPurchase03Flag = false;
		bool buttonItemPurchase04Flag = false;
		bool buttonItemPurchase05Flag = false;
		bool buttonItemPurchase06Flag = false;
		bool buttonItemPurchase07Flag = false;
		bool buttonItemPurchase08Flag = false;
		bool buttonItemPurchase09Flag = false;
		bool buttonItemPurchase10Flag = false;
		bool buttonItemPurchase11Flag = false;
		// The extender, Buy Coins and Back 03 flags also belong to the item shop. In the hit chain
		// they are tested after all eleven item buttons.
		bool buttonShopExtenderFlag = false;
		bool buttonBuyCoinsFlag = false;
		bool buttonBack03Flag = false;
		bool buttonBack04Flag = false;
		// The operator precedence here is && before ||. iOS and Android always take the touch
		// path, and Windows takes it only when the device reports touch support. Windows without
		// touch falls through to the mouse path below.
		if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS && UnityEngine.Input.touchSupported)
		{
			// Each touch is tested independently, so two fingers can raise two different flags in
			// the same frame, such as move and shoot.
			foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
			{
				// The ray is built for every touch, whatever its phase, because the held-touch
				// branch below also raycasts. Ended and Canceled touches build a ray but raise no
				// flag.
				ray = mainCamera.ScreenPointToRay(touch.position);
				// Only the Began phase can hit menu buttons. A finger held over a button therefore
				// never re-triggers it; the user has to lift and tap again.
				if (touch.phase == UnityEngine.TouchPhase.Began)
				{
					// This is raised for any new touch on any screen, even one that hits no
					// button. Only the tilt jump rule in play UPDATE reads it.
					touchBeganFlag = true;
					// The two splash buttons are tested without a press-state check, unlike the
					// menu screens that follow.
					if (loopMainState == SPLASH_STATE)
					{
						// The nested else-chains below let one touch raise at most one button flag
						// per screen. The first collider hit in the chain wins where buttons
						// overlap. Every raycast is limited to 20 units from the camera.
						if (buttonGPlusCloseCollider.Raycast(ray, out hit, 20f))
						{
							buttonGPlusCloseFlag = true;
						}
						else
						{
							if (buttonGPlusSignInCollider.Raycast(ray, out hit, 20f))
							{
								buttonGPlusSignInFlag = true;
							}
						}
					}
					else
					{
						// Hit order on the main menu: Start, More Games, social, Credits, Quit.
						if (loopMainState == MAIN_STATE)
						{
							// Each menu button is tested only when its handler is RELEASED. A
							// button still playing its press animation ignores new taps, which
							// prevents double activation during that animation.
							if (buttonStartScript.state == ButtonStandardHandler.RELEASED && buttonStartCollider.Raycast(ray, out hit, 20f))
							{
								// Raising the flag is only the input step. The press animation
								// starts when the screen logic below calls Init on the same
								// handler.
								buttonStartFlag = true;
							}
							else
							{
								if (buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED && buttonMoreGamesCollider.Raycast(ray, out hit, 20f))
								{
									buttonMoreGamesFlag = true;
								}
								else
								{
									if (buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED && buttonSocialGamingCollider.Raycast(ray, out hit, 20f))
									{
										buttonSocialGamingFlag = true;
									}
									else
									{
										if (buttonCreditsScript.state == ButtonStandardHandler.RELEASED && buttonCreditsCollider.Raycast(ray, out hit, 20f))
										{
											buttonCreditsFlag = true;
										}
										else
										{
											if (buttonQuitScript.state == ButtonStandardHandler.RELEASED && buttonQuitCollider.Raycast(ray, out hit, 20f))
											{
												buttonQuitFlag = true;
											}
										}
									}
								}
							}
						}
						else
						{
							// Hit order on the credits screen: Clear Data, How-To, Music, Sound,
							// Back 01.
							if (loopMainState == CREDITS_STATE)
							{
								if (buttonClearDataScript.state == ButtonStandardHandler.RELEASED && buttonClearDataCollider.Raycast(ray, out hit, 20f))
								{
									buttonClearDataFlag = true;
								}
								else
								{
									if (buttonHowToOnScript.state == ButtonStandardHandler.RELEASED && buttonHowToOnCollider.Raycast(ray, out hit, 20f))
									{
										buttonHowToOnFlag = true;
									}
									else
									{
										if (buttonMusicOnScript.state == ButtonStandardHandler.RELEASED && buttonMusicOnCollider.Raycast(ray, out hit, 20f))
										{
											buttonMusicOnFlag = true;
										}
										else
										{
											if (buttonSoundOnScript.state == ButtonStandardHandler.RELEASED && buttonSoundOnCollider.Raycast(ray, out hit, 20f))
											{
												buttonSoundOnFlag = true;
											}
											else
											{
												if (buttonBack01Script.state == ButtonStandardHandler.RELEASED && buttonBack01Collider.Raycast(ray, out hit, 20f))
												{
													buttonBack01Flag = true;
												}
											}
										}
									}
								}
							}
							else
							{
								// Hit order on stage select: Beginner, Advanced, Shop, Free Coins,
								// Back 02, Remove Ads.
								if (loopMainState == STAGE_STATE)
								{
									if (buttonRunBeginnerScript.state == ButtonStandardHandler.RELEASED && buttonRunBeginnerCollider.Raycast(ray, out hit, 20f))
									{
										buttonRunBeginnerFlag = true;
									}
									else
									{
										if (buttonRunAdvancedScript.state == ButtonStandardHandler.RELEASED && buttonRunAdvancedCollider.Raycast(ray, out hit, 20f))
										{
											buttonRunAdvancedFlag = true;
										}
										else
										{
											if (buttonShopScript.state == ButtonStandardHandler.RELEASED && buttonShopCollider.Raycast(ray, out hit, 20f))
											{
												buttonShopFlag = true;
											}
											else
											{
												if (buttonFreeCoinsScript.state == ButtonStandardHandler.RELEASED && buttonFreeCoinsCollider.Raycast(ray, out hit, 20f))
												{
													buttonFreeCoinsFlag = true;
												}
												else
												{
													if (buttonBack02Script.state == ButtonStandardHandler.RELEASED && buttonBack02Collider.Raycast(ray, out hit, 20f))
													{
														buttonBack02Flag = true;
													}
													else
													{
														if (buttonRemoveAdsScript.state == ButtonStandardHandler.RELEASED && buttonRemoveAdsCollider.Raycast(ray, out hit, 20f))
														{
															buttonRemoveAdsFlag = true;
														}
													}
												}
											}
										}
									}
								}
								else
								{
									// Hit order on the item shop: items 01 to 11, then the
									// extender, Buy Coins and Back 03.
									if (loopMainState == SHOP_ITEMS_STATE)
									{
										if (buttonItemPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase01Collider.Raycast(ray, out hit, 20f))
										{
											buttonItemPurchase01Flag = true;
										}
										else
										{
											if (buttonItemPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase02Collider.Raycast(ray, out hit, 20f))
											{
												buttonItemPurchase02Flag = true;
											}
											else
											{
												if (buttonItemPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase03Collider.Raycast(ray, out hit, 20f))
												{
													buttonItemPurchase03Flag = true;
												}
												else
												{
													if (buttonItemPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase04Collider.Raycast(ray, out hit, 20f))
													{
														buttonItemPurchase04Flag = true;
													}
													else
													{
														if (buttonItemPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase05Collider.Raycast(ray, out hit, 20f))
														{
															buttonItemPurchase05Flag = true;
														}
														else
														{
															if (buttonItemPurchase06Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase06Collider.Raycast(ray, out hit, 20f))
															{
																buttonItemPurchase06Flag = true;
															}
															else
															{
																if (buttonItemPurchase07Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase07Collider.Raycast(ray, out hit, 20f))
																{
																	buttonItemPurchase07Flag = true;
																}
																else
																{
																	if (buttonItemPurchase08Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase08Collider.Raycast(ray, out hit, 20f))
																	{
																		buttonItemPurchase08Flag = true;
																	}
																	else
																	{
																		if (buttonItemPurchase09Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase09Collider.Raycast(ray, out hit, 20f))
																		{
																			buttonItemPurchase09Flag = true;
																		}
																		else
																		{
																			if (buttonItemPurchase10Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase10Collider.Raycast(ray, out hit, 20f))
																			{
																				buttonItemPurchase10Flag = true;
																			}
																			else
																			{
																				if (buttonItemPurchase11Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase11Collider.Raycast(ray, out hit, 20f))
																				{
																					buttonItemPurchase11Flag = true;
																				}
																				else
																				{
																					if (buttonShopExtenderScript.state == ButtonStandardHandler.RELEASED && buttonShopExtenderCollider.Raycast(ray, out hit, 20f))
																					{
																						buttonShopExtenderFlag = true;
																					}
																					else
																					{
																						if (buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED && buttonBuyCoinsCollider.Raycast(ray, out hit, 20f))
																						{
																							buttonBuyCoinsFlag = true;
																						}
																						else
																						{
																							if (buttonBack03Script.state == ButtonStandardHandler.RELEASED && buttonBack03Collider.Raycast(ray, out hit, 20f))
																							{
																								buttonBack03Flag = true;
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
									else
									{
										// Hit order on the coin shop: packs 01 to 05, then Back
										// 04.
										if (loopMainState == SHOP_COINS_STATE)
										{
											if (buttonCoinsPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase01Collider.Raycast(ray, out hit, 20f))
											{
												buttonCoinsPurchase01Flag = true;
											}
											else
											{
												if (buttonCoinsPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase02Collider.Raycast(ray, out hit, 20f))
												{
													buttonCoinsPurchase02Flag = true;
												}
												else
												{
													if (buttonCoinsPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase03Collider.Raycast(ray, out hit, 20f))
													{
														buttonCoinsPurchase03Flag = true;
													}
													else
													{
														if (buttonCoinsPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase04Collider.Raycast(ray, out hit, 20f))
														{
															buttonCoinsPurchase04Flag = true;
														}
														else
														{
															if (buttonCoinsPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase05Collider.Raycast(ray, out hit, 20f))
															{
																buttonCoinsPurchase05Flag = true;
															}
															else
															{
																if (buttonBack04Script.state == ButtonStandardHandler.RELEASED && buttonBack04Collider.Raycast(ray, out hit, 20f))
																{
																	buttonBack04Flag = true;
																}
															}
														}
													}
												}
											}
										}
										else
										{
											// In play only Pause and Resume 02 check a press
											// state. The power-up and action buttons that follow
											// are tested on every new touch.
											if (loopMainState == PLAY_STATE)
											{
												if (buttonPauseScript.state == ButtonStandardHandler.RELEASED && buttonPauseCollider.Raycast(ray, out hit, 20f))
												{
													buttonPauseFlag = true;
												}
												else
												{
													// The in-game buttons are gated on activeSelf rather
													// than a press state. A hidden button stays hittable
													// through its collider only while its object is
													// active.
													if (buttonResume02Renderer.gameObject.activeSelf && buttonResume02Script.state == ButtonStandardHandler.RELEASED && buttonResume02Collider.Raycast(ray, out hit, 20f))
													{
														buttonResume02Flag = true;
													}
													else
													{
														// Power-up buttons are tested before the action
														// buttons, so where they overlap the power-up wins.
														// The action gate in play UPDATE also blocks jump,
														// shoot and both moves for the whole frame whenever
														// a power-up or pause flag is up.
														if (buttonLifeUpInGameCollider.gameObject.activeSelf && buttonLifeUpInGameCollider.Raycast(ray, out hit, 20f))
														{
															buttonLifeUpInGameFlag = true;
														}
														else
														{
															if (buttonInvincibilityInGameCollider.gameObject.activeSelf && buttonInvincibilityInGameCollider.Raycast(ray, out hit, 20f))
															{
																buttonInvincibilityInGameFlag = true;
															}
															else
															{
																if (buttonMegabombInGameCollider.gameObject.activeSelf && buttonMegabombInGameCollider.Raycast(ray, out hit, 20f))
																{
																	buttonMegabombInGameFlag = true;
																}
																else
																{
																	if (buttonActionJumpCollider.gameObject.activeSelf && buttonActionJumpCollider.Raycast(ray, out hit, 20f))
																	{
																		buttonActionJumpFlag = true;
																	}
																	else
																	{
																		if (buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(ray, out hit, 20f))
																		{
																			buttonActionShootFlag = true;
																		}
																		else
																		{
																			if (buttonActionMoveLeftCollider.gameObject.activeSelf && buttonActionMoveLeftCollider.Raycast(ray, out hit, 20f))
																			{
																				buttonActionMoveLeftFlag = true;
																			}
																			else
																			{
																				if (buttonActionMoveRightCollider.gameObject.activeSelf && buttonActionMoveRightCollider.Raycast(ray, out hit, 20f))
																				{
																					buttonActionMoveRightFlag = true;
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
											else
											{
												// On the pause screen, Menu 01 is tested before
												// Resume 01.
												if (loopMainState == PAUSE_STATE)
												{
													if (buttonMenu01Script.state == ButtonStandardHandler.RELEASED && buttonMenu01Collider.Raycast(ray, out hit, 20f))
													{
														buttonMenu01Flag = true;
													}
													else
													{
														if (buttonResume01Script.state == ButtonStandardHandler.RELEASED && buttonResume01Collider.Raycast(ray, out hit, 20f))
														{
															buttonResume01Flag = true;
														}
													}
												}
												else
												{
													// Hit order on the game over screen: Menu 02, Retry,
													// Shop 02.
													if (loopMainState == GAMEOVER_STATE)
													{
														if (buttonMenu02Script.state == ButtonStandardHandler.RELEASED && buttonMenu02Collider.Raycast(ray, out hit, 20f))
														{
															buttonMenu02Flag = true;
														}
														else
														{
															if (buttonRetryScript.state == ButtonStandardHandler.RELEASED && buttonRetryCollider.Raycast(ray, out hit, 20f))
															{
																buttonRetryFlag = true;
															}
															else
															{
																if (buttonShop02Script.state == ButtonStandardHandler.RELEASED && buttonShop02Collider.Raycast(ray, out hit, 20f))
																{
																	buttonShop02Flag = true;
																}
															}
														}
													}
													else
													{
														// The missions screen has a single button, Resume
														// 03.
														if (loopMainState == MISSIONS_STATE)
														{
															if (buttonResume03Script.state == ButtonStandardHandler.RELEASED && buttonResume03Collider.Raycast(ray, out hit, 20f))
															{
																buttonResume03Flag = true;
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// Held touches (Moved or Stationary) repeat only jump and shoot, which gives
					// continuous fire and hold-to-jump. In tilt mode, jump is excluded here so a
					// held finger does not keep jumping. That case is handled by the combined rule
					// further down.
					if (touch.phase == UnityEngine.TouchPhase.Moved || touch.phase == UnityEngine.TouchPhase.Stationary)
					{
						// This flag marks a held touch in this frame, not a lifted one.
						touchHeldFlag = true;
						// Held touches matter only in play. On every other screen, a held finger
						// raises nothing beyond touchHeldFlag.
						if (loopMainState == PLAY_STATE)
						{
							// In touch mode, a held finger on jump raises jump every frame. In
							// tilt mode the jump test is skipped, so the same finger falls through
							// to the shoot test instead.
							if (!isTiltEnabled && buttonActionJumpCollider.gameObject.activeSelf && buttonActionJumpCollider.Raycast(ray, out hit, 20f))
							{
								buttonActionJumpFlag = true;
							}
							else
							{
								// Because this is the else of the jump test, a held finger where
								// both colliders overlap raises only jump in touch mode.
								if (buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(ray, out hit, 20f))
								{
									buttonActionShootFlag = true;
								}
							}
						}
					}
				}
			}
			// The keyboard up key also jumps on touch devices that have a keyboard attached.
			// GetKey covers a held key and GetKeyDown the press frame.
			if (loopMainState == PLAY_STATE && (UnityEngine.Input.GetKey("up") || UnityEngine.Input.GetKeyDown("up")))
			{
				// This check sits outside the touch loop, so it runs even on frames when no finger
				// is down.
				buttonActionJumpFlag = true;
			}
		}
		else
		{
			// This is the mouse path for the editor and non-touch Windows. It mirrors the touch
			// path: a button-down click stands in for TouchPhase.Began, and a held button stands
			// in for a held touch.
			if (devicePlatform == PLATFORM_EDITOR || devicePlatform == PLATFORM_WINDOWS && UnityEngine.Input.touchSupported == false)
			{
				// GetMouseButtonDown is true only in the frame the left button goes down. That is
				// what makes a click behave like TouchPhase.Began.
				if (UnityEngine.Input.GetMouseButtonDown(0))
				{
					// The mouse path builds a single ray from the pointer, so its click chain
					// raises at most one button flag per frame. On touch, each finger can raise
					// its own.
					ray = mainCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
					// The screen tests below repeat the touch path's screens and hit order, one
					// screen at a time.
					if (loopMainState == SPLASH_STATE)
					{
						if (buttonGPlusCloseCollider.Raycast(ray, out hit, 20f))
						{
							buttonGPlusCloseFlag = true;
						}
						else
						{
							if (buttonGPlusSignInCollider.Raycast(ray, out hit, 20f))
							{
								buttonGPlusSignInFlag = true;
							}
						}
					}
					else
					{
						if (loopMainState == MAIN_STATE)
						{
							if (buttonStartScript.state == ButtonStandardHandler.RELEASED && buttonStartCollider.Raycast(ray, out hit, 20f))
							{
								buttonStartFlag = true;
							}
							else
							{
								if (buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED && buttonMoreGamesCollider.Raycast(ray, out hit, 20f))
								{
									buttonMoreGamesFlag = true;
								}
								else
								{
									if (buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED && buttonSocialGamingCollider.Raycast(ray, out hit, 20f))
									{
										buttonSocialGamingFlag = true;
									}
									else
									{
										if (buttonCreditsScript.state == ButtonStandardHandler.RELEASED && buttonCreditsCollider.Raycast(ray, out hit, 20f))
										{
											buttonCreditsFlag = true;
										}
										else
										{
											if (buttonQuitScript.state == ButtonStandardHandler.RELEASED && buttonQuitCollider.Raycast(ray, out hit, 20f))
											{
												buttonQuitFlag = true;
											}
										}
									}
								}
							}
						}
						else
						{
							if (loopMainState == CREDITS_STATE)
							{
								if (buttonClearDataScript.state == ButtonStandardHandler.RELEASED && buttonClearDataCollider.Raycast(ray, out hit, 20f))
								{
									buttonClearDataFlag = true;
								}
								else
								{
									if (buttonHowToOnScript.state == ButtonStandardHandler.RELEASED && buttonHowToOnCollider.Raycast(ray, out hit, 20f))
									{
										buttonHowToOnFlag = true;
									}
									else
									{
										if (buttonMusicOnScript.state == ButtonStandardHandler.RELEASED && buttonMusicOnCollider.Raycast(ray, out hit, 20f))
										{
											buttonMusicOnFlag = true;
										}
										else
										{
											if (buttonSoundOnScript.state == ButtonStandardHandler.RELEASED && buttonSoundOnCollider.Raycast(ray, out hit, 20f))
											{
												buttonSoundOnFlag = true;
											}
											else
											{
												if (buttonBack01Script.state == ButtonStandardHandler.RELEASED && buttonBack01Collider.Raycast(ray, out hit, 20f))
												{
													buttonBack01Flag = true;
												}
											}
										}
									}
								}
							}
							else
							{
								if (loopMainState == STAGE_STATE)
								{
									if (buttonRunBeginnerScript.state == ButtonStandardHandler.RELEASED && buttonRunBeginnerCollider.Raycast(ray, out hit, 20f))
									{
										buttonRunBeginnerFlag = true;
									}
									else
									{
										if (buttonRunAdvancedScript.state == ButtonStandardHandler.RELEASED && buttonRunAdvancedCollider.Raycast(ray, out hit, 20f))
										{
											buttonRunAdvancedFlag = true;
										}
										else
										{
											if (buttonShopScript.state == ButtonStandardHandler.RELEASED && buttonShopCollider.Raycast(ray, out hit, 20f))
											{
												buttonShopFlag = true;
											}
											else
											{
												if (buttonFreeCoinsScript.state == ButtonStandardHandler.RELEASED && buttonFreeCoinsCollider.Raycast(ray, out hit, 20f))
												{
													buttonFreeCoinsFlag = true;
												}
												else
												{
													if (buttonBack02Script.state == ButtonStandardHandler.RELEASED && buttonBack02Collider.Raycast(ray, out hit, 20f))
													{
														buttonBack02Flag = true;
													}
													else
													{
														if (buttonRemoveAdsScript.state == ButtonStandardHandler.RELEASED && buttonRemoveAdsCollider.Raycast(ray, out hit, 20f))
														{
															buttonRemoveAdsFlag = true;
														}
													}
												}
											}
										}
									}
								}
								else
								{
									if (loopMainState == SHOP_ITEMS_STATE)
									{
										if (buttonItemPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase01Collider.Raycast(ray, out hit, 20f))
										{
											buttonItemPurchase01Flag = true;
										}
										else
										{
											if (buttonItemPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase02Collider.Raycast(ray, out hit, 20f))
											{
												buttonItemPurchase02Flag = true;
											}
											else
											{
												if (buttonItemPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase03Collider.Raycast(ray, out hit, 20f))
												{
													buttonItemPurchase03Flag = true;
												}
												else
												{
													if (buttonItemPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase04Collider.Raycast(ray, out hit, 20f))
													{
														buttonItemPurchase04Flag = true;
													}
													else
													{
														if (buttonItemPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase05Collider.Raycast(ray, out hit, 20f))
														{
															buttonItemPurchase05Flag = true;
														}
														else
														{
															if (buttonItemPurchase06Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase06Collider.Raycast(ray, out hit, 20f))
															{
																buttonItemPurchase06Flag = true;
															}
															else
															{
																if (buttonItemPurchase07Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase07Collider.Raycast(ray, out hit, 20f))
																{
																	buttonItemPurchase07Flag = true;
																}
																else
																{
																	if (buttonItemPurchase08Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase08Collider.Raycast(ray, out hit, 20f))
																	{
																		buttonItemPurchase08Flag = true;
																	}
																	else
																	{
																		if (buttonItemPurchase09Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase09Collider.Raycast(ray, out hit, 20f))
																		{
																			buttonItemPurchase09Flag = true;
																		}
																		else
																		{
																			if (buttonItemPurchase10Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase10Collider.Raycast(ray, out hit, 20f))
																			{
																				buttonItemPurchase10Flag = true;
																			}
																			else
																			{
																				if (buttonItemPurchase11Script.state == ButtonStandardHandler.RELEASED && buttonItemPurchase11Collider.Raycast(ray, out hit, 20f))
																				{
																					buttonItemPurchase11Flag = true;
																				}
																				else
																				{
																					if (buttonShopExtenderScript.state == ButtonStandardHandler.RELEASED && buttonShopExtenderCollider.Raycast(ray, out hit, 20f))
																					{
																						buttonShopExtenderFlag = true;
																					}
																					else
																					{
																						if (buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED && buttonBuyCoinsCollider.Raycast(ray, out hit, 20f))
																						{
																							buttonBuyCoinsFlag = true;
																						}
																						else
																						{
																							if (buttonBack03Script.state == ButtonStandardHandler.RELEASED && buttonBack03Collider.Raycast(ray, out hit, 20f))
																							{
																								buttonBack03Flag = true;
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if (loopMainState == SHOP_COINS_STATE)
										{
											if (buttonCoinsPurchase01Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase01Collider.Raycast(ray, out hit, 20f))
											{
												buttonCoinsPurchase01Flag = true;
											}
											else
											{
												if (buttonCoinsPurchase02Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase02Collider.Raycast(ray, out hit, 20f))
												{
													buttonCoinsPurchase02Flag = true;
												}
												else
												{
													if (buttonCoinsPurchase03Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase03Collider.Raycast(ray, out hit, 20f))
													{
														buttonCoinsPurchase03Flag = true;
													}
													else
													{
														if (buttonCoinsPurchase04Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase04Collider.Raycast(ray, out hit, 20f))
														{
															buttonCoinsPurchase04Flag = true;
														}
														else
														{
															if (buttonCoinsPurchase05Script.state == ButtonStandardHandler.RELEASED && buttonCoinsPurchase05Collider.Raycast(ray, out hit, 20f))
															{
																buttonCoinsPurchase05Flag = true;
															}
															else
															{
																if (buttonBack04Script.state == ButtonStandardHandler.RELEASED && buttonBack04Collider.Raycast(ray, out hit, 20f))
																{
																	buttonBack04Flag = true;
																}
															}
														}
													}
												}
											}
										}
										else
										{
											if (loopMainState == PLAY_STATE)
											{
												if (buttonPauseScript.state == ButtonStandardHandler.RELEASED && buttonPauseCollider.Raycast(ray, out hit, 20f))
												{
													buttonPauseFlag = true;
												}
												else
												{
													if (buttonResume02Renderer.gameObject.activeSelf && buttonResume02Script.state == ButtonStandardHandler.RELEASED && buttonResume02Collider.Raycast(ray, out hit, 20f))
													{
														buttonResume02Flag = true;
													}
													else
													{
														if (buttonLifeUpInGameCollider.gameObject.activeSelf && buttonLifeUpInGameCollider.Raycast(ray, out hit, 20f))
														{
															buttonLifeUpInGameFlag = true;
														}
														else
														{
															if (buttonInvincibilityInGameCollider.gameObject.activeSelf && buttonInvincibilityInGameCollider.Raycast(ray, out hit, 20f))
															{
																buttonInvincibilityInGameFlag = true;
															}
															else
															{
																if (buttonMegabombInGameCollider.gameObject.activeSelf && buttonMegabombInGameCollider.Raycast(ray, out hit, 20f))
																{
																	buttonMegabombInGameFlag = true;
																}
																else
																{
																	if (buttonActionJumpCollider.gameObject.activeSelf && buttonActionJumpCollider.Raycast(ray, out hit, 20f))
																	{
																		buttonActionJumpFlag = true;
																	}
																	else
																	{
																		if (buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(ray, out hit, 20f))
																		{
																			buttonActionShootFlag = true;
																		}
																		else
																		{
																			if (buttonActionMoveLeftCollider.gameObject.activeSelf && buttonActionMoveLeftCollider.Raycast(ray, out hit, 20f))
																			{
																				buttonActionMoveLeftFlag = true;
																			}
																			else
																			{
																				if (buttonActionMoveRightCollider.gameObject.activeSelf && buttonActionMoveRightCollider.Raycast(ray, out hit, 20f))
																				{
																					buttonActionMoveRightFlag = true;
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
											else
											{
												if (loopMainState == PAUSE_STATE)
												{
													if (buttonMenu01Script.state == ButtonStandardHandler.RELEASED && buttonMenu01Collider.Raycast(ray, out hit, 20f))
													{
														buttonMenu01Flag = true;
													}
													else
													{
														if (buttonResume01Script.state == ButtonStandardHandler.RELEASED && buttonResume01Collider.Raycast(ray, out hit, 20f))
														{
															buttonResume01Flag = true;
														}
													}
												}
												else
												{
													if (loopMainState == GAMEOVER_STATE)
													{
														if (buttonMenu02Script.state == ButtonStandardHandler.RELEASED && buttonMenu02Collider.Raycast(ray, out hit, 20f))
														{
															buttonMenu02Flag = true;
														}
														else
														{
															if (buttonRetryScript.state == ButtonStandardHandler.RELEASED && buttonRetryCollider.Raycast(ray, out hit, 20f))
															{
																buttonRetryFlag = true;
															}
															else
															{
																if (buttonShop02Script.state == ButtonStandardHandler.RELEASED && buttonShop02Collider.Raycast(ray, out hit, 20f))
																{
																	buttonShop02Flag = true;
																}
															}
														}
													}
													else
													{
														if (loopMainState == MISSIONS_STATE)
														{
															if (buttonResume03Script.state == ButtonStandardHandler.RELEASED && buttonResume03Collider.Raycast(ray, out hit, 20f))
															{
																buttonResume03Flag = true;
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// On frames after the press frame, a held left button repeats only jump and
					// shoot, and only in play.
					if (UnityEngine.Input.GetMouseButton(0))
					{
						ray = mainCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
						// As in the held-touch branch, tilt mode skips the jump button, so a held
						// click falls through to the shoot test.
						if (loopMainState == PLAY_STATE)
						{
							if (!isTiltEnabled && buttonActionJumpCollider.gameObject.activeSelf && buttonActionJumpCollider.Raycast(ray, out hit, 20f))
							{
								buttonActionJumpFlag = true;
							}
							else
							{
								if (buttonActionShootCollider.gameObject.activeSelf && buttonActionShootCollider.Raycast(ray, out hit, 20f))
								{
									buttonActionShootFlag = true;
								}
							}
						}
					}
				}
				// These two checks run whether the mouse was pressed, held or untouched this
				// frame.
				if (loopMainState == PLAY_STATE)
				{
					if (UnityEngine.Input.GetKey("up") || UnityEngine.Input.GetKeyDown("up"))
					{
						buttonActionJumpFlag = true;
					}
					// With a mouse, holding the left button shoots anywhere on screen during play,
					// not only over the shoot button.
					if (UnityEngine.Input.GetMouseButton(0))
					{
						// A click on Pause or on a power-up therefore raises shoot as well. The
						// action gate in play UPDATE turns that shoot off, because the other flag
						// is up in the same frame.
						buttonActionShootFlag = true;
					}
				}
			}
		}
		// Gamepad input is read on top of touch and mouse input, so both can set the same flags in
		// one frame. The horizontal axis is read here but only used further on by other code, if
		// at all.
		if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS || devicePlatform == PLATFORM_EDITOR)
		{
			// isGamepadConnected is only read here. CheckForGamepadConnected sets it from the
			// first joystick slot after a delay.
			if (isGamepadConnected)
			{
				float horizontalAxis = UnityEngine.Input.GetAxis("Horizontal");
				if (loopMainState == PLAY_STATE)
				{
					// The pad's Pause uses GetButtonDown and the pause handler's press state, so
					// holding it fires once. When it fires, the Fire2 and Fire3 checks below are
					// skipped for that frame.
					if (UnityEngine.Input.GetButtonDown("Pause") && buttonPauseScript.state == ButtonStandardHandler.RELEASED)
					{
						buttonPauseFlag = true;
					}
					else
					{
						// Fire2 triggers the megabomb only while its button is being offered.
						// Fire3 is shared: it picks invincibility when that button is showing, and
						// otherwise life-up.
						if (UnityEngine.Input.GetButtonDown("Fire2") && showingMegabombButton)
						{
							// showingMegabombButton is set when the megabomb offer appears in play
							// UPDATE and cleared when the offer closes, so Fire2 does nothing
							// outside an offer.
							buttonMegabombInGameFlag = true;
						}
						else
						{
							if (UnityEngine.Input.GetButtonDown("Fire3") && showingInvincibilityButton)
							{
								buttonInvincibilityInGameFlag = true;
							}
							else
							{
								// This life-up check reads the active state of
								// buttonLifeUpScript's object. The touch and mouse paths read
								// buttonLifeUpInGameCollider's object instead.
								if (UnityEngine.Input.GetButtonDown("Fire3") && buttonLifeUpScript.gameObject.activeSelf)
								{
									buttonLifeUpInGameFlag = true;
								}
							}
						}
					}
					// Jump and Fire1 use GetButton, not GetButtonDown, so holding them repeats the
					// action every frame, just like a held touch.
					if (UnityEngine.Input.GetButton("Jump") && buttonActionJumpScript.state == ButtonStandardHandler.RELEASED)
					{
						// The press state of the on-screen jump handler also gates the pad's Jump
						// button, and the shoot handler gates Fire1 the same way.
						buttonActionJumpFlag = true;
					}
					if (UnityEngine.Input.GetButton("Fire1") && buttonActionShootScript.state == ButtonStandardHandler.RELEASED)
					{
						buttonActionShootFlag = true;
					}
				}
			}
		}
		// Splash sequence. ENTER loads menu assets and starts the logo effect. UPDATE waits for
		// the logo to finish and starts the menu music. EXIT moves to the main menu only when
		// isAppLicensed is true; otherwise the loop stays in the splash EXIT state.
		if (loopMainState == SPLASH_STATE)
		{
			// Splash ENTER runs for exactly one frame and moves straight to UPDATE.
			if (loopSubState == ENTER_STATE)
			{
				// Menu textures and menu audio are loaded first, so the main menu can be shown
				// right after the logo without another load.
				LoadMenuAssets();
				logoEffectScript.Init();
				loopSubState = UPDATE_STATE;
			}
			else
			{
				if (loopSubState == UPDATE_STATE)
				{
					// Every frame polls the logo handler until it reports DONE. Until then the
					// splash screen does nothing else.
					if (logoEffectScript.state == LogoEffectHandler.DONE)
					{
						AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
						if (devicePlatform == PLATFORM_ANDROID)
						{
							// On Android the More Games page is cached here, so the main menu's
							// More Games button can usually show it on the first press.
							ChartboostAndroid.cacheMoreApps("Default");
						}
						else
						{
							if (devicePlatform == PLATFORM_IOS)
							{
							}
							else
							{
								if (devicePlatform == PLATFORM_WINDOWS)
								{
								}
							}
						}
						// The splash EXIT branch below moves to MAIN without reading loopNewState.
						loopSubState = EXIT_STATE;
						loopNewState = MAIN_STATE;
					}
				}
				else
				{
					if (loopSubState == EXIT_STATE)
					{
						// The exit is decided again on every frame of EXIT. The splash therefore
						// waits in this state until isAppLicensed becomes true on one of the four
						// listed platforms.
						bool localWasPurchaseChartOpened;
						localWasPurchaseChartOpened = false;
						if (devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_WINDOWS || devicePlatform == PLATFORM_EDITOR)
						{
							if (isAppLicensed)
							{
								localWasPurchaseChartOpened = true;
							}
						}
						// All four state fields are written in the same frame, as in every screen
						// switch in this method.
						if (localWasPurchaseChartOpened)
						{
							// The black overlay is forced fully opaque before switching. MAIN
							// ENTER then starts its fade-in from alpha 1, and the alpha == 1 check
							// there runs the one-time setup.
							UnityEngine.Color splashColor = bgBlackRenderer.material.color;
							splashColor.a = 1f;
							bgBlackRenderer.material.color = splashColor;
							// The logo is cleared before CleanUp runs, so anything the logo held
							// can be released before the menu starts.
							logoEffectScript.Clear();
							AudioManager.PlaySoundFX(AudioManager.UI_SHOW_TITLE);
							CleanUp();
							loopMainState = MAIN_STATE;
							loopSubState = ENTER_STATE;
							// loopPrevState SPLASH matches neither the pause and game-over branch
							// nor the credits and stage branch of MAIN ENTER. Only the alpha == 1
							// setup then activates the menu.
							loopPrevState = SPLASH_STATE;
							loopNewState = NONE;
						}
					}
				}
			}
		}
		else
		{
			if (loopMainState == MAIN_STATE)
			{
				// MAIN ENTER repeats every frame until the overlay has faded to 0, then moves to
				// UPDATE. The transition started in this block runs alongside that fade.
				if (loopSubState == ENTER_STATE)
				{
					// The exact comparison with 1 works because every screen that enters MAIN sets
					// the overlay alpha to exactly 1f first. It holds only on the first ENTER
					// frame, since the alpha then starts dropping. This block therefore runs once
					// per entry.
					if (bgBlackRenderer.material.color.a == 1f)
					{
						// Only the returns from gameplay (pause or game over) need the loading
						// text hidden, the menu music restarted and sleep settings restored.
						// Credits and stage return with the music already playing.
						if (loopPrevState == PAUSE_STATE || loopPrevState == GAMEOVER_STATE)
						{
							// Both the object and its renderer are switched off. The exits that
							// lead here switch both of them on.
							textLoading.gameObject.SetActive(false);
							((UnityEngine.Renderer) textLoading.GetComponent(typeof(UnityEngine.Renderer))).enabled = false;
							// The menu track is started only on these returns from gameplay.
							// Returns from credits or stage skip this and leave whatever music is
							// already playing.
							AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
							if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS)
							{
								// A sleepTimeout of -2 is SleepTimeout.SystemSetting. It restores
								// normal screen dimming while in menus; gameplay sets -1
								// (NeverSleep).
								UnityEngine.Screen.sleepTimeout = -2;
							}
							if (!adsRemoved)
							{
								// The banner coroutine is started with false on this return. The
								// stage-to-play exit and the exits from play start it with true.
								// ShowBannerAd defines what the argument means.
								StartCoroutine_Auto(ShowBannerAd(false, 0));
							}
						}
						// Unlike the banner, the interstitial is pre-cached on every alpha 1
						// entry, including the first one from the splash.
						if (!adsRemoved)
						{
							PreCacheInterstitialAd();
						}
						ActivateUI();
						// Every fade-in in this method uses speed 4 and 0.7 for the last argument,
						// and every fade-out uses speed 6 and 0.
						mainScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 4f, 0.7f);
					}
					// Resetting these every ENTER frame keeps the title pulse at rest until the
					// fade-in finishes.
					signInCheckTimer = 0;
					pulseAngle = 0;
					eGameTitleTransform.localScale = new UnityEngine.Vector3(13f, 6.5f, 6.5f);
					// The overlay fades out at 1 alpha per second. From 1 this takes about one
					// second, longer if frameDelta is capped.
					UnityEngine.Color fadeInColor = bgBlackRenderer.material.color;
					fadeInColor.a = bgBlackRenderer.material.color.a - frameDelta;
					bgBlackRenderer.material.color = fadeInColor;
					// Once the overlay reaches 0 it is pinned to exactly 0. The exit from stage
					// select to play relies on this when it tests alpha == 0.
					if (bgBlackRenderer.material.color.a <= 0)
					{
						UnityEngine.Color clearedColor = bgBlackRenderer.material.color;
						clearedColor.a = 0f;
						bgBlackRenderer.material.color = clearedColor;
						// Returns from credits or stage keep the overlay at 0, so the alpha == 1
						// setup above never ran. The UI is activated here instead, once the
						// overlay is clear.
						if (loopPrevState == CREDITS_STATE || loopPrevState == STAGE_STATE)
						{
							// On these returns the overlay is already at 0, so the first ENTER
							// frame takes alpha below 0 and this activation happens at once.
							ActivateUI();
							mainScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 4f, 0.7f);
						}
						if (devicePlatform == PLATFORM_ANDROID && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
						{
							// The review prompt is offered on each arrival at the main menu while
							// online, on Android only. Whether it actually appears is left to the
							// plugin's own counters.
							EtceteraAndroid.askForReview(2, 0, 1, "Rate Brave Knight", "Support this game and rate it on Google Play! Thank You!", false);
						}
						else
						{
							if (devicePlatform == PLATFORM_IOS && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
							{
							}
							else
							{
								if (devicePlatform == PLATFORM_WINDOWS && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
								{
								}
							}
						}
						// On Android the Google Play connection is checked again each time the
						// menu finishes fading in.
						if (devicePlatform == PLATFORM_ANDROID)
						{
							SocialGaming.CheckConnectionToGooglePlus();
						}
						// UPDATE starts only after the overlay is clear, so no main-menu button is
						// acted on while the screen is still dark.
						loopSubState = UPDATE_STATE;
					}
				}
				else
				{
					if (loopSubState == UPDATE_STATE)
					{
						// The sign-in poll runs on Android only. Other platforms keep the texture
						// chosen in LoadMenuAssets.
						if (devicePlatform == PLATFORM_ANDROID)
						{
							signInCheckTimer += frameDelta;
							// Checks Google Play sign-in at most once per second, not every frame,
							// and swaps the social button texture only when it differs.
							if (signInCheckTimer > 1f)
							{
								signInCheckTimer = 0;
								// The null checks skip the swap when the Google textures were not
								// loaded, because LoadMenuAssets loads them only on Android and in
								// the editor.
								bool userAuthenticated = SocialGaming.IsPlayerAuthenticated();
								if (userAuthenticated && gplayControllerTex != null && buttonSocialGamingRenderer.material.mainTexture != gplayControllerTex)
								{
									buttonSocialGamingRenderer.material.mainTexture = gplayControllerTex;
								}
								else
								{
									if (userAuthenticated == false && gplaySignInTex != null && buttonSocialGamingRenderer.material.mainTexture != gplaySignInTex)
									{
										buttonSocialGamingRenderer.material.mainTexture = gplaySignInTex;
									}
								}
							}
						}
						// The Start button glows in two phases: fading down at 4 alpha/s to 0,
						// then up at 2 alpha/s to 1.5. One cycle lasts about 0.25 s + 0.75 s = 1
						// s. Alpha above 1 has no extra visual effect once clamped by the shader,
						// so the button holds fully visible for the last third.
						if (startGlowPhase == 0)
						{
							// At 60 fps, the fade-down removes about 0.067 alpha per frame and the
							// rise adds about 0.033. One cycle is therefore roughly 15 + 45
							// frames.
							UnityEngine.Color startColor = buttonStartRenderer.material.color;
							startColor.a = buttonStartRenderer.material.color.a - frameDelta * 4;
							buttonStartRenderer.material.color = startColor;
							if (buttonStartRenderer.material.color.a <= 0)
							{
								UnityEngine.Color minStartColor = buttonStartRenderer.material.color;
								minStartColor.a = 0f;
								buttonStartRenderer.material.color = minStartColor;
								// Only this block and the rise below change startGlowPhase in this
								// method. Any value other than 0 or 1 leaves the glow where it is.
								startGlowPhase = 1;
							}
						}
						else
						{
							if (startGlowPhase == 1)
							{
								UnityEngine.Color glowColor = buttonStartRenderer.material.color;
								glowColor.a = buttonStartRenderer.material.color.a + frameDelta * 2;
								buttonStartRenderer.material.color = glowColor;
								if (buttonStartRenderer.material.color.a >= 1.5f)
								{
									UnityEngine.Color maxStartColor = buttonStartRenderer.material.color;
									maxStartColor.a = 1.5f;
									buttonStartRenderer.material.color = maxStartColor;
									startGlowPhase = 0;
								}
							}
						}
						// pulseAngle is reset to 0 on each MAIN ENTER frame, so the title pulse
						// starts from the base scale when UPDATE begins.
						pulseAngle += frameDelta;
						// The title pulses by ±0.2 around its base scale of (13, 6.5) with an
						// angular speed of 4 rad/s, a period of about 1.57 s.
						scaleValue = UnityEngine.Mathf.Sin(pulseAngle * 4) * 0.2f;
						// Only x and y pulse; z stays at 6.5. Example: pulseAngle 0.39 gives
						// sin(1.56) × 0.2, about 0.2, so the scale peaks near (13.2, 6.7, 6.5).
						eGameTitleTransform.localScale = new UnityEngine.Vector3(13f, 6.5f, 6.5f) + new UnityEngine.Vector3(scaleValue, scaleValue, 0f);
						// Menu buttons act only once the screen's fade-in transition has finished
						// (state NONE). This stops taps during the transition.
						if (buttonStartFlag && mainScreenTransitionScript.state == ScreenTransition.NONE)
						{
							// The EXIT branch waits for the press animation started here before it
							// starts the fade-out to stage select.
							buttonStartScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
							// Pins the Start button to full opacity so its press animation does
							// not inherit a mid-glow alpha.
							UnityEngine.Color pressedColor = buttonStartRenderer.material.color;
							pressedColor.a = 1f;
							buttonStartRenderer.material.color = pressedColor;
							// The screen leaves UPDATE in this same frame, so no further main-menu
							// button is handled until the switch is over.
							loopSubState = EXIT_STATE;
							loopNewState = STAGE_STATE;
						}
						else
						{
							if (buttonMoreGamesFlag && mainScreenTransitionScript.state == ScreenTransition.NONE)
							{
								buttonMoreGamesScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
								// requestMoreApps stays true when nothing is cached. Other code
								// can then show the page once caching completes. A cached page is
								// shown at once and re-cached for the next press.
								requestMoreApps = true;
								if (devicePlatform == PLATFORM_ANDROID)
								{
									if (!ChartboostAndroid.hasCachedMoreApps("Default"))
									{
										ChartboostAndroid.cacheMoreApps("Default");
									}
									else
									{
										requestMoreApps = false;
										ChartboostAndroid.showMoreApps("Default");
										ChartboostAndroid.cacheMoreApps("Default");
									}
								}
								else
								{
									if (devicePlatform == PLATFORM_IOS)
									{
									}
									else
									{
										if (devicePlatform == PLATFORM_WINDOWS)
										{
										}
									}
								}
							}
							else
							{
								if (buttonSocialGamingFlag && mainScreenTransitionScript.state == ScreenTransition.NONE)
								{
									// The social button neither changes screen nor leaves UPDATE.
									// It only opens the platform's own views.
									buttonSocialGamingScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
									if (devicePlatform == PLATFORM_ANDROID)
									{
										// Android opens the leaderboards and the achievements on
										// one press, one call straight after the other. iOS opens
										// only the leaderboards.
										SocialGaming.ShowLeaderboards();
										SocialGaming.ShowAchievements();
									}
									else
									{
										if (devicePlatform == PLATFORM_IOS)
										{
											SocialGaming.ShowLeaderboards();
										}
										else
										{
											if (devicePlatform == PLATFORM_WINDOWS)
											{
											}
										}
									}
								}
								else
								{
									if (buttonCreditsFlag && mainScreenTransitionScript.state == ScreenTransition.NONE)
									{
										buttonCreditsScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
										loopSubState = EXIT_STATE;
										loopNewState = CREDITS_STATE;
									}
									else
									{
										// The quit button and the Escape/back key share this path.
										// Only the Escape branch waits for the transition to
										// finish. On Android, an interstitial is shown when ads
										// are on and the device is online; otherwise a quit
										// confirmation alert appears. The alert result is handled
										// elsewhere.
										if (buttonQuitFlag || (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape) && mainScreenTransitionScript.state == ScreenTransition.NONE))
										{
											// The Quit button plays its press animation even when
											// the Escape key triggered this branch, so both inputs
											// look the same.
											buttonQuitScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
											if (devicePlatform == PLATFORM_ANDROID)
											{
												if (!adsRemoved && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
												{
													AppBrainSdk.AppBrain.GetAds().ShowInterstitial(true);
												}
												else
												{
													EtceteraAndroid.showAlert("Quit Game", "Do you really want to quit?", "Quit", "Cancel");
												}
											}
											else
											{
												if (devicePlatform == PLATFORM_WINDOWS)
												{
												}
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// MAIN has two exits, to stage select and to credits. Each waits on the
						// button that started it, so loopNewState and the released handler must
						// match.
						if (loopSubState == EXIT_STATE)
						{
							// Each exit waits for its button's press animation to return to
							// RELEASED. It then starts a 6-speed fade-out and switches screens
							// only once the fade reports DONE, so the transition takes several
							// frames.
							if (loopNewState == STAGE_STATE && buttonStartScript.state == ButtonStandardHandler.RELEASED)
							{
								// The fade-out is started once, on the first EXIT frame where the
								// transition is idle. Later frames only watch for DONE.
								if (mainScreenTransitionScript.state == ScreenTransition.NONE)
								{
									mainScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
								}
								else
								{
									if (mainScreenTransitionScript.state == ScreenTransition.DONE)
									{
										// The transition is cleared before the switch, so it is
										// not left in DONE when this screen is entered again.
										mainScreenTransitionScript.Clear();
										loopMainState = STAGE_STATE;
										loopSubState = ENTER_STATE;
										loopPrevState = MAIN_STATE;
										loopNewState = NONE;
									}
								}
							}
							else
							{
								if (loopNewState == CREDITS_STATE && buttonCreditsScript.state == ButtonStandardHandler.RELEASED)
								{
									if (mainScreenTransitionScript.state == ScreenTransition.NONE)
									{
										mainScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
									}
									else
									{
										if (mainScreenTransitionScript.state == ScreenTransition.DONE)
										{
											mainScreenTransitionScript.Clear();
											loopMainState = CREDITS_STATE;
											loopSubState = ENTER_STATE;
											loopPrevState = MAIN_STATE;
											loopNewState = NONE;
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				if (loopMainState == CREDITS_STATE)
				{
					if (loopSubState == ENTER_STATE)
					{
						// Credits ENTER runs for one frame. Unlike MAIN, credits has no overlay
						// fade of its own.
						ActivateUI();
						creditsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 4f, 0.7f);
						// pulseAngle is shared with the other screens, so it is reset on entry to
						// start the special-thanks pulse from scale 1.
						pulseAngle = 0;
						loopSubState = UPDATE_STATE;
					}
					else
					{
						if (loopSubState == UPDATE_STATE)
						{
							// This compares against the class-level NONE, not
							// ScreenTransition.NONE. Both are used as "idle" in this file.
							if (creditsScreenTransitionScript.state == NONE)
							{
								// The pulse advances only while the transition is idle, so it
								// stays at rest during the fade-in.
								pulseAngle += frameDelta;
								// The special-thanks text pulses by ±0.05 at 6 rad/s, a period of
								// about 1.05 s.
								scaleValue = UnityEngine.Mathf.Sin(pulseAngle * 6) * 0.05f;
								((UnityEngine.Transform) textSpecialThanks.GetComponent(typeof(UnityEngine.Transform))).localScale = new UnityEngine.Vector3(1f, 1f, 1f) + new UnityEngine.Vector3(scaleValue, scaleValue, 0f);
							}
							// Back and Escape are tested first. If either is down while the
							// transition is still running, nothing happens, and the other credit
							// buttons are not tested in that frame either.
							if (buttonBack01Flag || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
							{
								if (creditsScreenTransitionScript.state == ScreenTransition.NONE)
								{
									buttonBack01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
									loopSubState = EXIT_STATE;
									loopNewState = MAIN_STATE;
								}
							}
							else
							{
								// Each toggle button keeps the screen in UPDATE; only Back leaves
								// credits.
								if (buttonHowToOnFlag && creditsScreenTransitionScript.state == ScreenTransition.NONE)
								{
									buttonHowToOnScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
									// Turning how-to off writes 2 into every per-tip flag, and
									// turning it on writes 0. Each value is persisted under the
									// key "howTo<i>-show". This suggests 0 means the tip is still
									// to be shown and 2 means it is done, though the reading side
									// lives elsewhere.
									if (enableHowToPlay == 1)
									{
										enableHowToPlay = 0;
										buttonHowToOffRenderer.gameObject.SetActive(true);
										// Every entry is overwritten on each toggle. Whatever
										// per-tip values were stored before are replaced by the
										// same value for all tips.
										for (int i = 0; i < howToTextsNeededList.Length; i++)
										{
											howToTextsNeededList[i] = 2;
											UnityEngine.PlayerPrefs.SetInt("howTo" + i + "-show", howToTextsNeededList[i]);
										}
									}
									else
									{
										enableHowToPlay = 1;
										buttonHowToOffRenderer.gameObject.SetActive(false);
										for (int i = 0; i < howToTextsNeededList.Length; i++)
										{
											howToTextsNeededList[i] = 0;
											UnityEngine.PlayerPrefs.SetInt("howTo" + i + "-show", howToTextsNeededList[i]);
										}
									}
									// No PlayerPrefs.Save call follows any of the credits toggles,
									// while CheckForCompletedMission calls Save explicitly.
									UnityEngine.PlayerPrefs.SetInt("howToOn", enableHowToPlay);
								}
								else
								{
									if (buttonMusicOnFlag && creditsScreenTransitionScript.state == ScreenTransition.NONE)
									{
										buttonMusicOnScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
										// Music is toggled and persisted as 1 or 0 under
										// "musicOn". Turning it back on always starts the menu
										// track, since this screen is only reached from the menu.
										if (enableMusic == 1)
										{
											// The Off overlay is shown while the setting is off,
											// so after each press its active state mirrors
											// enableMusic.
											enableMusic = 0;
											buttonMusicOffRenderer.gameObject.SetActive(true);
											AudioManager.StopMusic();
										}
										else
										{
											enableMusic = 1;
											buttonMusicOffRenderer.gameObject.SetActive(false);
											AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
										}
										UnityEngine.PlayerPrefs.SetInt("musicOn", enableMusic);
									}
									else
									{
										if (buttonSoundOnFlag && creditsScreenTransitionScript.state == ScreenTransition.NONE)
										{
											buttonSoundOnScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
											// Sound effects only flip the stored flag.
											// AudioManager presumably reads enableSound or
											// "soundOn" when playing effects; nothing is stopped
											// here.
											if (enableSound == 1)
											{
												enableSound = 0;
												buttonSoundOffRenderer.gameObject.SetActive(true);
											}
											else
											{
												enableSound = 1;
												buttonSoundOffRenderer.gameObject.SetActive(false);
											}
											UnityEngine.PlayerPrefs.SetInt("soundOn", enableSound);
										}
										else
										{
											// Clear Data keeps the screen in UPDATE whichever
											// platform branch runs.
											if (buttonClearDataFlag && creditsScreenTransitionScript.state == ScreenTransition.NONE)
											{
												buttonClearDataScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
												// Android asks for confirmation and clears data in
												// the alert callback. The editor clears immediately
												// with no prompt.
												if (devicePlatform == PLATFORM_ANDROID)
												{
													// The alert's Clear choice is handled by its
													// callback, which is outside this method.
													EtceteraAndroid.showAlert("Clear Data", "Do you really want to clear all the game's data?", "Clear", "No");
												}
												else
												{
													if (devicePlatform == PLATFORM_IOS)
													{
													}
													else
													{
														if (devicePlatform == PLATFORM_WINDOWS)
														{
														}
														else
														{
															if (devicePlatform == PLATFORM_EDITOR)
															{
																ClearUserData();
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
						else
						{
							// Credits has one exit, to MAIN, gated on Back 01's press animation.
							if (loopSubState == EXIT_STATE && buttonBack01Script.state == ButtonStandardHandler.RELEASED)
							{
								if (creditsScreenTransitionScript.state == ScreenTransition.NONE)
								{
									creditsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
								}
								else
								{
									if (creditsScreenTransitionScript.state == ScreenTransition.DONE)
									{
										// loopPrevState CREDITS sends MAIN ENTER down its credits
										// and stage branch, which activates the menu once the
										// already clear overlay reaches 0.
										creditsScreenTransitionScript.Clear();
										loopMainState = MAIN_STATE;
										loopSubState = ENTER_STATE;
										loopPrevState = CREDITS_STATE;
										loopNewState = NONE;
									}
								}
							}
						}
					}
				}
				else
				{
					if (loopMainState == STAGE_STATE)
					{
						if (loopSubState == ENTER_STATE)
						{
							// Stage ENTER runs for one frame and sets everything up before the
							// fade-in starts.
							ActivateUI();
							// UpdateStagesUI also records lastAvailableCoins. UpdateCoinsEarned in
							// UPDATE therefore rewrites the labels only if the balance changes
							// after entry.
							UpdateStagesUI();
							stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 4f, 0.7f);
							pulseAngle = 0;
							// The Remove Ads button scale is reset on entry so that its pulse
							// always starts from the default scale.
							buttonRemoveAdsTransform.localScale = defaultRemoveAdsButtonScale;
							// iOS and Windows show the interstitial on entering stage select.
							// Android shows it only on the way from here into play.
							if (!adsRemoved && (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_WINDOWS))
							{
								ShowAnInterstitialAd();
							}
							// Android pre-caches a rewarded video on entering stage select, so
							// that Free Coins can usually play at once.
							if (!adsRemoved && (devicePlatform == PLATFORM_ANDROID))
							{
								if (!ChartboostAndroid.hasCachedRewardedVideo("Default"))
								{
									ChartboostAndroid.cacheRewardedVideo("Default");
								}
							}
							else
							{
								if (devicePlatform == PLATFORM_IOS)
								{
								}
								else
								{
									if (devicePlatform == PLATFORM_WINDOWS)
									{
									}
								}
							}
							loopSubState = UPDATE_STATE;
						}
						else
						{
							if (loopSubState == UPDATE_STATE)
							{
								pulseAngle += frameDelta;
								// The Remove Ads button pulses by ±(0.3 × BALOON_BTN_MAX_SCALE) at
								// 6 rad/s.
								scaleValue = UnityEngine.Mathf.Sin(pulseAngle * 6) * (BALOON_BTN_MAX_SCALE * 0.3f);
								// Example: with pulseAngle at 0.26, sin(1.56) is about 1, so x and
								// y each grow by 0.3 × BALOON_BTN_MAX_SCALE.
								buttonRemoveAdsTransform.localScale = defaultRemoveAdsButtonScale + new UnityEngine.Vector3(scaleValue, scaleValue, 0f);
								// Any balance change made while this screen is open shows on the
								// labels here, at the latest on the next frame.
								UpdateCoinsEarned();
								// Back and Escape take precedence over every other stage button. A
								// press during the fade-in is ignored and also blocks the other
								// buttons in that frame.
								if (buttonBack02Flag || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
								{
									if (stagesScreenTransitionScript.state == ScreenTransition.NONE)
									{
										buttonBack02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
										loopSubState = EXIT_STATE;
										loopNewState = MAIN_STATE;
									}
								}
								else
								{
									if (buttonRemoveAdsFlag && stagesScreenTransitionScript.state == ScreenTransition.NONE)
									{
										// Once ads are removed the button still takes taps but
										// does nothing.
										if (!adsRemoved)
										{
											// Remove Ads uses the COLOR_CHANGE press style, as Buy
											// Coins and the extender do. No exit waits on it, so
											// the screen stays in UPDATE.
											buttonRemoveAdsScript.Init(ButtonStandardHandler.COLOR_CHANGE, AudioManager.UI_BUTTON_PRESSED);
											if (devicePlatform == PLATFORM_ANDROID)
											{
												// The Android alerts only offer the choice. The
												// purchase itself (UnlockItem) runs from the alert
												// callback, except in the editor, which unlocks at
												// once when coins suffice.
												if (availableCoins >= REMOVE_ADS_COST)
												{
													EtceteraAndroid.showAlert("Remove All Ads!", "You can now remove all Ads from the game!", "Remove Now!", "Cancel");
												}
												else
												{
													EtceteraAndroid.showAlert("Remove All Ads?", "Earn " + REMOVE_ADS_COST + " coins to remove all Ads from the game.", "Ok");
												}
											}
											else
											{
												if (devicePlatform == PLATFORM_IOS)
												{
												}
												else
												{
													if (devicePlatform == PLATFORM_WINDOWS)
													{
													}
													else
													{
														// The editor buys only when the balance covers
														// REMOVE_ADS_COST. Below that it does nothing and
														// shows no message.
														if (devicePlatform == PLATFORM_EDITOR && availableCoins >= REMOVE_ADS_COST)
														{
															UnlockItem(REMOVE_ADS_REQUEST, true);
														}
													}
												}
											}
										}
									}
									else
									{
										if (buttonRunBeginnerFlag && stagesScreenTransitionScript.state == ScreenTransition.NONE)
										{
											// stageMode is set before the controls question, so
											// the mode is already chosen when the alert's callback
											// starts play.
											buttonRunBeginnerScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
											StageHandler.stageMode = StageHandler.BEGINNER_MODE;
											// On touch devices without a gamepad, Android asks
											// whether to use tilt or touch. The alert callback
											// elsewhere moves on to PLAY, so this branch does not
											// change state. With a gamepad, or in the editor, play
											// starts straight away.
											if (!isGamepadConnected && devicePlatform != PLATFORM_EDITOR)
											{
												if (devicePlatform == PLATFORM_ANDROID)
												{
													EtceteraAndroid.showAlert("Controls", "Move with: Tilt or Touch?", "Tilt", "Touch");
												}
												else
												{
													if (devicePlatform == PLATFORM_IOS)
													{
													}
													else
													{
														if (devicePlatform == PLATFORM_WINDOWS)
														{
														}
													}
												}
											}
											else
											{
												// Without the alert, the exit begins at once. The
												// PLAY exit branch then waits for both run buttons'
												// press animations.
												loopSubState = EXIT_STATE;
												loopNewState = PLAY_STATE;
											}
										}
										else
										{
											if (buttonRunAdvancedFlag && stagesScreenTransitionScript.state == ScreenTransition.NONE)
											{
												buttonRunAdvancedScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
												// Advanced mode unlocks only when all five entries
												// of missionsGlobalStatus equal 1 and sum to 5. This
												// assumes each entry is 0 or 1.
												if (missionsGlobalStatus[0] + missionsGlobalStatus[1] + missionsGlobalStatus[2] + missionsGlobalStatus[3] + missionsGlobalStatus[4] == 5)
												{
													// stageMode is set only when the unlock check
													// passes, so a refused tap leaves the previous mode
													// in place.
													StageHandler.stageMode = StageHandler.ADVANCED_MODE;
													if (!isGamepadConnected && devicePlatform != PLATFORM_EDITOR)
													{
														if (devicePlatform == PLATFORM_ANDROID)
														{
															EtceteraAndroid.showAlert("Controls", "Move with: Tilt or Touch?", "Tilt", "Touch");
														}
														else
														{
															if (devicePlatform == PLATFORM_IOS)
															{
															}
															else
															{
																if (devicePlatform == PLATFORM_WINDOWS)
																{
																}
															}
														}
													}
													else
													{
														loopSubState = EXIT_STATE;
														loopNewState = PLAY_STATE;
													}
												}
												else
												{
													if (devicePlatform == PLATFORM_ANDROID)
													{
														// A locked Advanced button still plays its press
														// animation, and then only this message appears. The
														// screen stays in UPDATE.
														EtceteraAndroid.showAlert("Advanced Mode", "Complete at least 5 missions in Beginner Mode to unlock!", "Ok");
													}
													else
													{
														if (devicePlatform == PLATFORM_IOS)
														{
														}
														else
														{
															if (devicePlatform == PLATFORM_WINDOWS)
															{
															}
														}
													}
												}
											}
											else
											{
												if (buttonShopFlag && stagesScreenTransitionScript.state == ScreenTransition.NONE)
												{
													// Only the game-over path sets isInGameShopping, and
													// game over's ENTER clears it again. A shop entered
													// from here therefore normally returns to stage
													// select.
													buttonShopScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
													loopSubState = EXIT_STATE;
													loopNewState = SHOP_ITEMS_STATE;
												}
												else
												{
													if (buttonFreeCoinsFlag && stagesScreenTransitionScript.state == ScreenTransition.NONE)
													{
														// Free Coins does not leave UPDATE, and no coins are
														// added in this method. Any change to the balance
														// shows through UpdateCoinsEarned.
														buttonFreeCoinsScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
														if (devicePlatform == PLATFORM_ANDROID)
														{
															// If the rewarded video is not cached yet, this
															// starts caching and sets requestVideo, so
															// DidCacheRewardedVideoEvent shows the video once
															// it arrives instead of ignoring the tap.
															if (ChartboostAndroid.hasCachedRewardedVideo("Default"))
															{
																ChartboostAndroid.showRewardedVideo("Default");
																requestVideo = false;
															}
															else
															{
																ChartboostAndroid.cacheRewardedVideo("Default");
																requestVideo = true;
															}
														}
														else
														{
															if (devicePlatform == PLATFORM_IOS)
															{
															}
															else
															{
																if (devicePlatform == PLATFORM_WINDOWS)
																{
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
							else
							{
								if (loopSubState == EXIT_STATE)
								{
									// Stage select has three exits, to MAIN, SHOP_ITEMS and PLAY.
									// Each is gated on the button that started it.
									if (loopNewState == MAIN_STATE && buttonBack02Script.state == ButtonStandardHandler.RELEASED)
									{
										if (stagesScreenTransitionScript.state == ScreenTransition.NONE)
										{
											stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
										}
										else
										{
											if (stagesScreenTransitionScript.state == ScreenTransition.DONE)
											{
												stagesScreenTransitionScript.Clear();
												loopMainState = MAIN_STATE;
												loopSubState = ENTER_STATE;
												loopPrevState = STAGE_STATE;
												loopNewState = NONE;
											}
										}
									}
									else
									{
										if (loopNewState == SHOP_ITEMS_STATE && buttonShopScript.state == ButtonStandardHandler.RELEASED)
										{
											if (stagesScreenTransitionScript.state == ScreenTransition.NONE)
											{
												stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
											}
											else
											{
												if (stagesScreenTransitionScript.state == ScreenTransition.DONE)
												{
													stagesScreenTransitionScript.Clear();
													loopMainState = SHOP_ITEMS_STATE;
													loopSubState = ENTER_STATE;
													loopPrevState = STAGE_STATE;
													loopNewState = NONE;
												}
											}
										}
										else
										{
											// Both run buttons must be released, because either
											// one can have started this exit.
											if (loopNewState == PLAY_STATE && buttonRunBeginnerScript.state == ButtonStandardHandler.RELEASED && buttonRunAdvancedScript.state == ButtonStandardHandler.RELEASED)
											{
												// The overlay is still at 0 only on the first exit
												// frame. This one-time block shows the loading text,
												// hides the coin counter and starts the stage
												// fade-out.
												if (bgBlackRenderer.material.color.a == 0)
												{
													// Music stops here, so the menu track does not play
													// during the load. PLAY's first-entry setup starts
													// the in-game track because loopPrevState is STAGE.
													AudioManager.StopMusic();
													textLoading.gameObject.SetActive(true);
													((UnityEngine.Renderer) textLoading.GetComponent(typeof(UnityEngine.Renderer))).enabled = true;
													// The gamepad hint appears with the loading text
													// only when a pad was detected. PLAY's first-entry
													// setup hides it again.
													if (isGamepadConnected)
													{
														textGamePadConnected.gameObject.SetActive(true);
													}
													else
													{
														textGamePadConnected.gameObject.SetActive(false);
													}
													// Coin counter 01 is hidden for the load. This
													// method never shows it again itself.
													eCoin01Renderer.gameObject.SetActive(false);
													textCoinsAvailable01.gameObject.SetActive(false);
													// Because of the idle check, the fade-out starts
													// only once even though this block belongs to the
													// EXIT path.
													if (stagesScreenTransitionScript.state == ScreenTransition.NONE)
													{
														stagesScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
													}
													if (!adsRemoved)
													{
														// The banner call here passes true, the same value
														// as the exits from play.
														StartCoroutine_Auto(ShowBannerAd(true, 0));
													}
												}
												// The black overlay fades in at 1 alpha/s in
												// parallel with the screen transition. The switch
												// waits for both: the overlay at full opacity and
												// the transition DONE.
												UnityEngine.Color fadeOutColor = bgBlackRenderer.material.color;
												// From alpha 0 the overlay needs about one second to
												// reach 1, while the transition's fade-out runs
												// alongside. The switch happens on the first frame
												// where both have finished.
												fadeOutColor.a = bgBlackRenderer.material.color.a + frameDelta;
												bgBlackRenderer.material.color = fadeOutColor;
												if (bgBlackRenderer.material.color.a >= 1f && stagesScreenTransitionScript.state == ScreenTransition.DONE)
												{
													// This is the Android interstitial for the move from
													// stage select to play. iOS and Windows showed
													// theirs on stage ENTER.
													if (!adsRemoved && (devicePlatform == PLATFORM_ANDROID))
													{
														ShowAnInterstitialAd();
													}
													if (devicePlatform == PLATFORM_ANDROID)
													{
														SocialGaming.CheckConnectionToGooglePlus();
													}
													// The transition is cleared before the scene swap,
													// so stage select is idle when it is next entered.
													stagesScreenTransitionScript.Clear();
													UnityEngine.Color finalColor = bgBlackRenderer.material.color;
													finalColor.a = 1f;
													// Alpha is pinned to exactly 1, so the in-game
													// fade-in at 2 alpha per second starts from full
													// black and lasts its full half second.
													bgBlackRenderer.material.color = finalColor;
													// The order matters: menu assets are unloaded and
													// the scene cleaned before in-game assets load, so
													// the two sets are never resident together. The
													// opaque overlay hides the swap.
													UnloadMenuAssets();
													CleanUp();
													LoadInGameAssets();
													// loopPrevState STAGE makes PLAY ENTER start the
													// in-game music on first entry.
													loopMainState = PLAY_STATE;
													loopSubState = ENTER_STATE;
													loopPrevState = STAGE_STATE;
													loopNewState = NONE;
												}
											}
										}
									}
								}
							}
						}
					}
					else
					{
						if (loopMainState == SHOP_ITEMS_STATE)
						{
							if (loopSubState == ENTER_STATE)
							{
								// Shop ENTER runs for one frame. UpdateShopUI fills in all prices,
								// level bars, counts and coin labels before the fade-in.
								ActivateUI();
								UpdateShopUI();
								shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 4f, 0.7f);
								pulseAngle = 0;
								// The Buy Coins button is set back to its default scale, so its
								// pulse restarts from rest each time the shop opens.
								buttonBuyCoinsTransform.localScale = defaultBuyCoinsButtonScale;
								loopSubState = UPDATE_STATE;
							}
							else
							{
								if (loopSubState == UPDATE_STATE)
								{
									pulseAngle += frameDelta;
									// The pulse matches the Remove Ads one, but at 0.25 ×
									// BALOON_BTN_MAX_SCALE.
									scaleValue = UnityEngine.Mathf.Sin(pulseAngle * 6) * (BALOON_BTN_MAX_SCALE * 0.25f);
									buttonBuyCoinsTransform.localScale = defaultBuyCoinsButtonScale + new UnityEngine.Vector3(scaleValue, scaleValue, 0f);
									// The coin labels follow the balance while shopping, so a
									// purchase that spends coins shows at the latest on the next
									// frame.
									UpdateCoinsEarned();
									if (buttonBack03Flag || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
									{
										if (shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
										{
											buttonBack03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
											loopSubState = EXIT_STATE;
											// The shop is shared by stage select and the game-over
											// screen. isInGameShopping decides which one the back
											// button returns to.
											if (!isInGameShopping)
											{
												loopNewState = STAGE_STATE;
											}
											else
											{
												loopNewState = GAMEOVER_STATE;
											}
										}
									}
									else
									{
										// The nine upgrade and consumable buttons share one
										// pattern. A maxed item ignores the tap, an affordable one
										// calls UnlockItem with its request constant, and a short
										// balance shows the Android alert with the amount needed.
										if (buttonItemPurchase01Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
										{
											// Levelled upgrades stop at MAX_POW_LEVEL, and a maxed
											// button ignores taps with no feedback. Cost grows
											// linearly with the current level; for example, level
											// 3 costs 3 × COINS_LVL_UP_COST.
											if (coinsLevel < MAX_POW_LEVEL)
											{
												buttonItemPurchase01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
												// Affordability uses the same price as the label in
												// UpdateShopUI. Example, if COINS_LVL_UP_COST were
												// 100: level 3 needs 300 coins, so a balance of 299
												// gets the alert and 300 buys.
												if (availableCoins >= COINS_LVL_UP_COST * coinsLevel)
												{
													// This branch changes no coins or levels itself; it
													// only calls UnlockItem with the request constant
													// and true.
													UnlockItem(COINS_LVL_UP_REQUEST, true);
												}
												else
												{
													if (devicePlatform == PLATFORM_ANDROID)
													{
														// The alert's second button ("Get Coins!") is
														// handled by the alert callback elsewhere.
														EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (COINS_LVL_UP_COST * coinsLevel) + " coins to upgrade.", "Ok", "Get Coins!");
													}
													else
													{
														if (devicePlatform == PLATFORM_IOS)
														{
														}
														else
														{
															if (devicePlatform == PLATFORM_WINDOWS)
															{
															}
														}
													}
												}
											}
										}
										else
										{
											// Item 02, stars frequency, follows the same level
											// rule and is priced at STARS_FREQ_UP_COST ×
											// starsFrequencyLevel.
											if (buttonItemPurchase02Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
											{
												if (starsFrequencyLevel < MAX_POW_LEVEL)
												{
													buttonItemPurchase02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
													if (availableCoins >= STARS_FREQ_UP_COST * starsFrequencyLevel)
													{
														UnlockItem(STARS_FREQ_UP_REQUEST, true);
													}
													else
													{
														if (devicePlatform == PLATFORM_ANDROID)
														{
															EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (STARS_FREQ_UP_COST * starsFrequencyLevel) + " coins to upgrade.", "Ok", "Get Coins!");
														}
														else
														{
															if (devicePlatform == PLATFORM_IOS)
															{
															}
															else
															{
																if (devicePlatform == PLATFORM_WINDOWS)
																{
																}
															}
														}
													}
												}
											}
											else
											{
												// Item 03, magnet duration, is priced at
												// MAGNET_DURATION_UP_COST × magnetDurationLevel.
												if (buttonItemPurchase03Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
												{
													if (magnetDurationLevel < MAX_POW_LEVEL)
													{
														buttonItemPurchase03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
														if (availableCoins >= MAGNET_DURATION_UP_COST * magnetDurationLevel)
														{
															UnlockItem(MAGNET_DURATION_UP_REQUEST, true);
														}
														else
														{
															if (devicePlatform == PLATFORM_ANDROID)
															{
																EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (MAGNET_DURATION_UP_COST * magnetDurationLevel) + " coins to upgrade.", "Ok", "Get Coins!");
															}
															else
															{
																if (devicePlatform == PLATFORM_IOS)
																{
																}
																else
																{
																	if (devicePlatform == PLATFORM_WINDOWS)
																	{
																	}
																}
															}
														}
													}
												}
												else
												{
													// Item 04 raises invincibilityDurationLevel, the
													// level that the in-game invincibility offer shows
													// minus one.
													if (buttonItemPurchase04Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
													{
														if (invincibilityDurationLevel < MAX_POW_LEVEL)
														{
															buttonItemPurchase04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
															if (availableCoins >= INVINCIBILITY_DURATION_UP_COST * invincibilityDurationLevel)
															{
																UnlockItem(INVINCIBILITY_DURATION_UP_REQUEST, true);
															}
															else
															{
																if (devicePlatform == PLATFORM_ANDROID)
																{
																	EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (INVINCIBILITY_DURATION_UP_COST * invincibilityDurationLevel) + " coins to upgrade.", "Ok", "Get Coins!");
																}
																else
																{
																	if (devicePlatform == PLATFORM_IOS)
																	{
																	}
																	else
																	{
																		if (devicePlatform == PLATFORM_WINDOWS)
																		{
																		}
																	}
																}
															}
														}
													}
													else
													{
														// Item 05 is Life Up, checked against lifeCount
														// rather than a level.
														if (buttonItemPurchase05Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
														{
															// Consumables (lives, megabombs) have a flat price
															// and are capped by count at MAX_ITEM_COUNT instead
															// of by level.
															if (lifeCount < MAX_ITEM_COUNT)
															{
																buttonItemPurchase05Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																if (availableCoins >= LIFE_UP_COST)
																{
																	UnlockItem(LIFE_UP_REQUEST, true);
																}
																else
																{
																	if (devicePlatform == PLATFORM_ANDROID)
																	{
																		EtceteraAndroid.showAlert("Need more Coins?", "Earn " + LIFE_UP_COST + " coins to upgrade.", "Ok", "Get Coins!");
																	}
																	else
																	{
																		if (devicePlatform == PLATFORM_IOS)
																		{
																		}
																		else
																		{
																			if (devicePlatform == PLATFORM_WINDOWS)
																			{
																			}
																		}
																	}
																}
															}
														}
														else
														{
															// Item 06 is the megabomb, checked against
															// megabombCount and priced at the flat
															// MEGABOMB_UP_COST.
															if (buttonItemPurchase06Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
															{
																if (megabombCount < MAX_ITEM_COUNT)
																{
																	buttonItemPurchase06Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																	if (availableCoins >= MEGABOMB_UP_COST)
																	{
																		UnlockItem(MEGABOMB_UP_REQUEST, true);
																	}
																	else
																	{
																		if (devicePlatform == PLATFORM_ANDROID)
																		{
																			EtceteraAndroid.showAlert("Need more Coins?", "Earn " + MEGABOMB_UP_COST + " coins to upgrade.", "Ok", "Get Coins!");
																		}
																		else
																		{
																			if (devicePlatform == PLATFORM_IOS)
																			{
																			}
																			else
																			{
																				if (devicePlatform == PLATFORM_WINDOWS)
																				{
																				}
																			}
																		}
																	}
																}
															}
															else
															{
																// Items 07 to 11 are the weapon upgrades on the
																// second shop page: spear, dagger, arrows, holy
																// water and sword. Each is priced as its cost
																// constant times its level.
																if (buttonItemPurchase07Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
																{
																	if (wpnSpearLevel < MAX_POW_LEVEL)
																	{
																		buttonItemPurchase07Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																		if (availableCoins >= WPN_SPEAR_UP_COST * wpnSpearLevel)
																		{
																			UnlockItem(WPN_SPEAR_UP_REQUEST, true);
																		}
																		else
																		{
																			if (devicePlatform == PLATFORM_ANDROID)
																			{
																				EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_SPEAR_UP_COST * wpnSpearLevel) + " coins to upgrade.", "Ok", "Get Coins!");
																			}
																			else
																			{
																				if (devicePlatform == PLATFORM_IOS)
																				{
																				}
																				else
																				{
																					if (devicePlatform == PLATFORM_WINDOWS)
																					{
																					}
																				}
																			}
																		}
																	}
																}
																else
																{
																	if (buttonItemPurchase08Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
																	{
																		if (wpnDaggerLevel < MAX_POW_LEVEL)
																		{
																			buttonItemPurchase08Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																			if (availableCoins >= WPN_DAGGER_UP_COST * wpnDaggerLevel)
																			{
																				UnlockItem(WPN_DAGGER_UP_REQUEST, true);
																			}
																			else
																			{
																				if (devicePlatform == PLATFORM_ANDROID)
																				{
																					EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_DAGGER_UP_COST * wpnDaggerLevel) + " coins to upgrade.", "Ok", "Get Coins!");
																				}
																				else
																				{
																					if (devicePlatform == PLATFORM_IOS)
																					{
																					}
																					else
																					{
																						if (devicePlatform == PLATFORM_WINDOWS)
																						{
																						}
																					}
																				}
																			}
																		}
																	}
																	else
																	{
																		if (buttonItemPurchase09Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
																		{
																			if (wpnArrowsLevel < MAX_POW_LEVEL)
																			{
																				buttonItemPurchase09Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																				if (availableCoins >= WPN_ARROWS_UP_COST * wpnArrowsLevel)
																				{
																					UnlockItem(WPN_ARROWS_UP_REQUEST, true);
																				}
																				else
																				{
																					if (devicePlatform == PLATFORM_ANDROID)
																					{
																						EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_ARROWS_UP_COST * wpnArrowsLevel) + " coins to upgrade.", "Ok", "Get Coins!");
																					}
																					else
																					{
																						if (devicePlatform == PLATFORM_IOS)
																						{
																						}
																						else
																						{
																							if (devicePlatform == PLATFORM_WINDOWS)
																							{
																							}
																						}
																					}
																				}
																			}
																		}
																		else
																		{
																			if (buttonItemPurchase10Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
																			{
																				if (wpnHolyWaterLevel < MAX_POW_LEVEL)
																				{
																					buttonItemPurchase10Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																					if (availableCoins >= WPN_WATER_UP_COST * wpnHolyWaterLevel)
																					{
																						UnlockItem(WPN_WATER_UP_REQUEST, true);
																					}
																					else
																					{
																						if (devicePlatform == PLATFORM_ANDROID)
																						{
																							EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_WATER_UP_COST * wpnHolyWaterLevel) + " coins to upgrade.", "Ok", "Get Coins!");
																						}
																						else
																						{
																							if (devicePlatform == PLATFORM_IOS)
																							{
																							}
																							else
																							{
																								if (devicePlatform == PLATFORM_WINDOWS)
																								{
																								}
																							}
																						}
																					}
																				}
																			}
																			else
																			{
																				// Item 11, the sword, is the last item on the second
																				// page.
																				if (buttonItemPurchase11Flag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
																				{
																					if (wpnSwordLevel < MAX_POW_LEVEL)
																					{
																						buttonItemPurchase11Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																						if (availableCoins >= WPN_SWORD_UP_COST * wpnSwordLevel)
																						{
																							UnlockItem(WPN_SWORD_UP_REQUEST, true);
																						}
																						else
																						{
																							if (devicePlatform == PLATFORM_ANDROID)
																							{
																								EtceteraAndroid.showAlert("Need more Coins?", "Earn " + (WPN_SWORD_UP_COST * wpnSwordLevel) + " coins to upgrade.", "Ok", "Get Coins!");
																							}
																							else
																							{
																								if (devicePlatform == PLATFORM_IOS)
																								{
																								}
																								else
																								{
																									if (devicePlatform == PLATFORM_WINDOWS)
																									{
																									}
																								}
																							}
																						}
																					}
																				}
																				else
																				{
																					// Buy Coins leaves for the coin shop through EXIT,
																					// which waits for its COLOR_CHANGE animation to
																					// release.
																					if (buttonBuyCoinsFlag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
																					{
																						buttonBuyCoinsScript.Init(ButtonStandardHandler.COLOR_CHANGE, AudioManager.UI_BUTTON_PRESSED);
																						loopSubState = EXIT_STATE;
																						loopNewState = SHOP_COINS_STATE;
																					}
																					else
																					{
																						if (buttonShopExtenderFlag && shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
																						{
																							// The extender swaps pages without leaving UPDATE.
																							// Pressed on page one it shows items 07 to 11, and
																							// pressed on page two it shows 01 to 06.
																							buttonShopExtenderScript.Init(ButtonStandardHandler.COLOR_CHANGE, AudioManager.UI_BUTTON_PRESSED);
																							// The extender toggles between two pages of the
																							// shop: items 1–6 and items 7–11. Whether page one
																							// is showing is read from item 1's active state, and
																							// the arrow is rotated 180° while page one is shown.
																							if (buttonItemPurchase01Renderer.gameObject.activeSelf)
																							{
																								((UnityEngine.Transform) buttonShopExtenderScript.GetComponent(typeof(UnityEngine.Transform))).localEulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
																								// The extra text is visible only with page one, so
																								// it is hidden together with items 01 to 06.
																								shopExtenderExtraText.SetActive(false);
																								buttonItemPurchase01Renderer.gameObject.SetActive(false);
																								buttonItemPurchase02Renderer.gameObject.SetActive(false);
																								buttonItemPurchase03Renderer.gameObject.SetActive(false);
																								buttonItemPurchase04Renderer.gameObject.SetActive(false);
																								buttonItemPurchase05Renderer.gameObject.SetActive(false);
																								buttonItemPurchase06Renderer.gameObject.SetActive(false);
																								buttonItemPurchase07Renderer.gameObject.SetActive(true);
																								buttonItemPurchase08Renderer.gameObject.SetActive(true);
																								buttonItemPurchase09Renderer.gameObject.SetActive(true);
																								buttonItemPurchase10Renderer.gameObject.SetActive(true);
																								buttonItemPurchase11Renderer.gameObject.SetActive(true);
																							}
																							else
																							{
																								((UnityEngine.Transform) buttonShopExtenderScript.GetComponent(typeof(UnityEngine.Transform))).localEulerAngles = new UnityEngine.Vector3(0f, 0f, 180f);
																								shopExtenderExtraText.SetActive(true);
																								buttonItemPurchase01Renderer.gameObject.SetActive(true);
																								buttonItemPurchase02Renderer.gameObject.SetActive(true);
																								buttonItemPurchase03Renderer.gameObject.SetActive(true);
																								buttonItemPurchase04Renderer.gameObject.SetActive(true);
																								buttonItemPurchase05Renderer.gameObject.SetActive(true);
																								buttonItemPurchase06Renderer.gameObject.SetActive(true);
																								buttonItemPurchase07Renderer.gameObject.SetActive(false);
																								buttonItemPurchase08Renderer.gameObject.SetActive(false);
																								buttonItemPurchase09Renderer.gameObject.SetActive(false);
																								buttonItemPurchase10Renderer.gameObject.SetActive(false);
																								buttonItemPurchase11Renderer.gameObject.SetActive(false);
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
								else
								{
									if (loopSubState == EXIT_STATE)
									{
										// Both destinations come from Back 03, so the same handler
										// is waited on. The screen to enter is decided again from
										// isInGameShopping.
										if (loopNewState == STAGE_STATE || loopNewState == GAMEOVER_STATE)
										{
											if (buttonBack03Script.state == ButtonStandardHandler.RELEASED)
											{
												if (shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
												{
													shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
												}
												else
												{
													if (shopItemsScreenTransitionScript.state == ScreenTransition.DONE)
													{
														// On leaving the shop the extender is reset to page
														// one's arrow and text. Item visibility itself is
														// presumably restored by UpdateShopUI on the next
														// entry.
														shopItemsScreenTransitionScript.Clear();
														((UnityEngine.Transform) buttonShopExtenderScript.GetComponent(typeof(UnityEngine.Transform))).localEulerAngles = new UnityEngine.Vector3(0f, 0f, 180f);
														// The extender is left showing page one's arrow and
														// text, so the next shop visit starts with that
														// look.
														shopExtenderExtraText.SetActive(true);
														if (!isInGameShopping)
														{
															loopMainState = STAGE_STATE;
														}
														else
														{
															loopMainState = GAMEOVER_STATE;
														}
														loopSubState = ENTER_STATE;
														loopPrevState = SHOP_ITEMS_STATE;
														loopNewState = NONE;
													}
												}
											}
										}
										else
										{
											// The exit to the coin shop resets the extender in the
											// same way, so coming back from the coin shop also
											// shows page one's arrow and text.
											if (loopNewState == SHOP_COINS_STATE && buttonBuyCoinsScript.state == ButtonStandardHandler.RELEASED)
											{
												if (shopItemsScreenTransitionScript.state == ScreenTransition.NONE)
												{
													shopItemsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
												}
												else
												{
													if (shopItemsScreenTransitionScript.state == ScreenTransition.DONE)
													{
														shopItemsScreenTransitionScript.Clear();
														((UnityEngine.Transform) buttonShopExtenderScript.GetComponent(typeof(UnityEngine.Transform))).localEulerAngles = new UnityEngine.Vector3(0f, 0f, 180f);
														shopExtenderExtraText.SetActive(true);
														loopMainState = SHOP_COINS_STATE;
														loopSubState = ENTER_STATE;
														loopPrevState = SHOP_ITEMS_STATE;
														loopNewState = NONE;
													}
												}
											}
										}
									}
								}
							}
						}
						else
						{
							if (loopMainState == SHOP_COINS_STATE)
							{
								if (loopSubState == ENTER_STATE)
								{
									// The coin shop has no pulse and no extra setup. ENTER only
									// activates the screen and starts the fade-in.
									ActivateUI();
									shopCoinsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 4f, 0.7f);
									loopSubState = UPDATE_STATE;
								}
								else
								{
									if (loopSubState == UPDATE_STATE)
									{
										// The editor's direct coin additions below come after this
										// call, so the labels show them on the next frame.
										UpdateCoinsEarned();
										if (buttonBack04Flag || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
										{
											if (shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
											{
												buttonBack04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
												loopSubState = EXIT_STATE;
												loopNewState = SHOP_ITEMS_STATE;
											}
										}
										else
										{
											if (buttonCoinsPurchase01Flag && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
											{
												// Each pack button plays its press animation before
												// the platform check, so a tap looks the same
												// whether or not a purchase starts.
												buttonCoinsPurchase01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
												// On Android, coin packs go through Google Play
												// billing, and coins are credited in the purchase
												// callback, not here. The editor simply adds the
												// pack amount directly for testing.
												if (devicePlatform == PLATFORM_ANDROID)
												{
													if (isInAppBillingSupported)
													{
														// No coins are added for this purchase in this
														// method; the Android branch only starts the billing
														// request.
														GoogleIAB.purchaseProduct(PURCHASE_ID_01);
													}
													else
													{
														EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
													}
												}
												else
												{
													if (devicePlatform == PLATFORM_IOS)
													{
													}
													else
													{
														if (devicePlatform == PLATFORM_WINDOWS)
														{
														}
														else
														{
															if (devicePlatform == PLATFORM_EDITOR)
															{
																// Editor packs 01 to 05 add 5000, 15000, 50000,
																// 100000 and 250000 coins. Only availableCoins
																// changes, and nothing is written to PlayerPrefs
																// here.
																availableCoins += 5000;
															}
														}
													}
												}
											}
											else
											{
												if (buttonCoinsPurchase02Flag && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
												{
													buttonCoinsPurchase02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
													if (devicePlatform == PLATFORM_ANDROID)
													{
														if (isInAppBillingSupported)
														{
															GoogleIAB.purchaseProduct(PURCHASE_ID_02);
														}
														else
														{
															EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
														}
													}
													else
													{
														if (devicePlatform == PLATFORM_IOS)
														{
														}
														else
														{
															if (devicePlatform == PLATFORM_WINDOWS)
															{
															}
															else
															{
																if (devicePlatform == PLATFORM_EDITOR)
																{
																	availableCoins += 15000;
																}
															}
														}
													}
												}
												else
												{
													if (buttonCoinsPurchase03Flag && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
													{
														buttonCoinsPurchase03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
														if (devicePlatform == PLATFORM_ANDROID)
														{
															if (isInAppBillingSupported)
															{
																GoogleIAB.purchaseProduct(PURCHASE_ID_03);
															}
															else
															{
																EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
															}
														}
														else
														{
															if (devicePlatform == PLATFORM_IOS)
															{
															}
															else
															{
																if (devicePlatform == PLATFORM_WINDOWS)
																{
																}
																else
																{
																	if (devicePlatform == PLATFORM_EDITOR)
																	{
																		availableCoins += 50000;
																	}
																}
															}
														}
													}
													else
													{
														if (buttonCoinsPurchase04Flag && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
														{
															buttonCoinsPurchase04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
															if (devicePlatform == PLATFORM_ANDROID)
															{
																if (isInAppBillingSupported)
																{
																	GoogleIAB.purchaseProduct(PURCHASE_ID_04);
																}
																else
																{
																	EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
																}
															}
															else
															{
																if (devicePlatform == PLATFORM_IOS)
																{
																}
																else
																{
																	if (devicePlatform == PLATFORM_WINDOWS)
																	{
																	}
																	else
																	{
																		if (devicePlatform == PLATFORM_EDITOR)
																		{
																			availableCoins += 100000;
																		}
																	}
																}
															}
														}
														else
														{
															if (buttonCoinsPurchase05Flag && shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
															{
																buttonCoinsPurchase05Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																if (devicePlatform == PLATFORM_ANDROID)
																{
																	if (isInAppBillingSupported)
																	{
																		GoogleIAB.purchaseProduct(PURCHASE_ID_05);
																	}
																	else
																	{
																		EtceteraAndroid.showAlert("Service Unavailable", "In App Billing is not available on this Android device. Update your device or the Google Play App.", "Ok");
																	}
																}
																else
																{
																	if (devicePlatform == PLATFORM_IOS)
																	{
																	}
																	else
																	{
																		if (devicePlatform == PLATFORM_WINDOWS)
																		{
																		}
																		else
																		{
																			if (devicePlatform == PLATFORM_EDITOR)
																			{
																				availableCoins += 250000;
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
									else
									{
										// The coin shop has a single exit, back to the item shop.
										if (loopSubState == EXIT_STATE && loopNewState == SHOP_ITEMS_STATE && buttonBack04Script.state == ButtonStandardHandler.RELEASED)
										{
											if (shopCoinsScreenTransitionScript.state == ScreenTransition.NONE)
											{
												shopCoinsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
											}
											else
											{
												if (shopCoinsScreenTransitionScript.state == ScreenTransition.DONE)
												{
													// Shop ENTER does not test loopPrevState, so it
													// rebuilds the shop UI the same way after a visit to
													// the coin shop.
													shopCoinsScreenTransitionScript.Clear();
													loopMainState = SHOP_ITEMS_STATE;
													loopSubState = ENTER_STATE;
													loopPrevState = SHOP_COINS_STATE;
													loopNewState = NONE;
												}
											}
										}
									}
								}
							}
							else
							{
								if (loopMainState == PLAY_STATE)
								{
									if (loopSubState == ENTER_STATE)
									{
										// First entry into play (stage state NONE) initialises the
										// stage in a coroutine. Re-entry after pause or retry
										// (stage already UPDATING) only restores the UI. If
										// neither holds, for example while the stage is still
										// initialising, the sub-state stays ENTER and is retried
										// next frame.
										if (StageHandler.stageState == StageHandler.NONE)
										{
											// ActivateUI and stageScript.Init run only on this
											// first entry. The UPDATE gate below waits until the
											// stage state is INITIALIZING, WAITING or UPDATING.
											ActivateUI();
											StartCoroutine_Auto(stageScript.Init());
											// needInGameFadeIn makes UPDATE fade out the opaque
											// overlay left by the stage select exit.
											needInGameFadeIn = true;
											textLoading.gameObject.SetActive(false);
											((UnityEngine.Renderer) textLoading.GetComponent(typeof(UnityEngine.Renderer))).enabled = false;
											// The loading text and the gamepad hint shown during
											// the exit fade are hidden now that play has been
											// entered.
											textGamePadConnected.gameObject.SetActive(false);
											// All three power-up offers start unrequested on a
											// fresh run.
											needLifeUpButton = false;
											needInvincibilityButton = false;
											needMegabombButton = false;
											// The HUD texts are written once here. After that,
											// UPDATE rewrites the distance only when it changes
											// and the counts only when an offer appears.
											textPlayScore.text = StageHandler.distTraveled + "m";
											textLifeUpCount.text = "x" + lifeCount;
											textMegabombCount.text = "x" + megabombCount;
											// Passing true makes the weapon icon show the spear,
											// whatever the weapon flags still hold from the last
											// run.
											UpdateCurrentWpnUI(true);
											// A lifeUpOfferTimer of -1 means the life-up countdown is idle.
											// It starts at 0 when the life-up button is offered.
											lifeUpOfferTimer = -1f;
											// This sets needCurrentMissionText from the saved
											// statuses. UPDATE consumes it and shows the current
											// mission frame once per entry.
											SearchForMissions();
											if (loopPrevState == STAGE_STATE)
											{
												// Music starts here only on arrival from stage
												// select. Other paths into this branch leave the
												// current music as it is.
												AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
											}
											if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS)
											{
												// A sleepTimeout of -1 is SleepTimeout.NeverSleep,
												// which keeps the screen on during play.
												UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
											}
											if (!adsRemoved)
											{
												PreCacheInterstitialAd();
											}
											if (!adsRemoved)
											{
												// The banner call gets a 15 s delay on a fresh start
												// and 5 s on resume. The meaning of the two
												// arguments is defined by ShowBannerAd.
												StartCoroutine_Auto(ShowBannerAd(false, 15f));
											}
											loopSubState = UPDATE_STATE;
										}
										else
										{
											// Re-entry skips stage initialisation and the mission
											// lookup. It restores only the HUD texts, fade-in,
											// music and sleep setting.
											if (StageHandler.stageState == StageHandler.UPDATING)
											{
												ActivateUI();
												needInGameFadeIn = true;
												textPlayScore.text = StageHandler.distTraveled + "m";
												textLifeUpCount.text = "x" + lifeCount;
												textMegabombCount.text = "x" + megabombCount;
												// A retry after game over recreates the player in a
												// coroutine while the overlay fades in.
												if (loopPrevState == GAMEOVER_STATE)
												{
													// Only a retry from game over needs the player
													// recreated. A resume from pause keeps the existing
													// player.
													StartCoroutine_Auto(stageScript.CreatePlayer());
												}
												if (loopPrevState == PAUSE_STATE)
												{
													// A resume from pause restarts the in-game track,
													// which the pause had paused.
													AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
												}
												if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS)
												{
													UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
												}
												if (!adsRemoved)
												{
													StartCoroutine_Auto(ShowBannerAd(false, 5f));
												}
												loopSubState = UPDATE_STATE;
											}
										}
									}
									else
									{
										if (loopSubState == UPDATE_STATE)
										{
											// In-game logic runs only while the stage is
											// INITIALIZING, WAITING or UPDATING. Other stage
											// states freeze this screen without leaving it.
											if (StageHandler.stageState == StageHandler.INITIALIZING || StageHandler.stageState == StageHandler.WAITING || StageHandler.stageState == StageHandler.UPDATING)
											{
												// While the fade-in runs, none of the game over,
												// pause, how-to or HUD logic below is handled; only
												// the overlay changes.
												if (needInGameFadeIn)
												{
													// The in-game fade-in runs at 2 alpha/s, so it takes
													// about 0.5 s from opaque. The overlay renderer is
													// disabled at the end so that it costs nothing
													// during play.
													UnityEngine.Color fadeInColor = bgBlackRenderer.material.color;
													// Example: from alpha 1 at 60 fps, each frame
													// removes about 0.033, so the overlay clears in
													// about 30 frames.
													fadeInColor.a = bgBlackRenderer.material.color.a - frameDelta * 2;
													bgBlackRenderer.material.color = fadeInColor;
													if (bgBlackRenderer.material.color.a <= 0)
													{
														needInGameFadeIn = false;
														bgBlackRenderer.enabled = false;
														UnityEngine.Color clearedColor = bgBlackRenderer.material.color;
														clearedColor.a = 0f;
														bgBlackRenderer.material.color = clearedColor;
														// The ammo text fades in when the overlay has
														// cleared, and its value comes from the spear count.
														textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
														// The ammo count is zero-padded to three digits: 7
														// becomes "x007", 42 becomes "x042", and 150 becomes
														// "x150".
														if (PlayerHandler.currentSpearShoots < 10)
														{
															textShootLeft.text = "x00" + PlayerHandler.currentSpearShoots;
														}
														else
														{
															if (PlayerHandler.currentSpearShoots < 100)
															{
																textShootLeft.text = "x0" + PlayerHandler.currentSpearShoots;
															}
															else
															{
																textShootLeft.text = "x" + PlayerHandler.currentSpearShoots;
															}
														}
														// A lastShootCount of -1 forces the ammo text to
														// refresh on the next frame's comparison.
														lastShootCount = -1;
														// With no lives to offer, the stage starts at once
														// instead of waiting for the life-up choice.
														if (lifeCount == 0)
														{
															// startStageNow is left for the stage code to read.
															// When lives remain, it is set instead when the
															// life-up offer closes, on a tap or after 6 s.
															startStageNow = true;
														}
													}
												}
												else
												{
													// Game over takes priority over pause and is
													// deferred while a how-to panel is open. Completed
													// missions divert to the missions screen before game
													// over. Stage data is saved on the same frame the
													// exit is decided.
													if (needGameOverState && StageHandler.stageState == StageHandler.UPDATING && currentHowToPlayState == NONE)
													{
														// gameInPause is set when game over is decided, and
														// OnApplicationPause raises no pause request while
														// it is true.
														gameInPause = true;
														if (needGamePauseState)
														{
															// A pending pause request is dropped because game
															// over replaces it.
															needGamePauseState = false;
														}
														loopSubState = EXIT_STATE;
														// CheckForCompletedMission runs once here and may
														// mark and save the current mission before SaveData
														// runs.
														if (!CheckForCompletedMission())
														{
															loopNewState = GAMEOVER_STATE;
														}
														else
														{
															loopNewState = MISSIONS_STATE;
														}
														// SaveData runs on the frame the exit starts, after
														// the mission check, not when the next screen
														// appears.
														stageScript.SaveData();
													}
													else
													{
														// Pause may come from a request flag (for example,
														// set from outside when the app loses focus), the
														// pause button or the back key. It is refused during
														// a how-to panel or once the player has died. If the
														// stage is not UPDATING, the request is dropped.
														if ((needGamePauseState || buttonPauseFlag || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)) && currentHowToPlayState == NONE && PlayerHandler.causeOfDeath == PlayerHandler.NONE)
														{
															if (StageHandler.stageState == StageHandler.UPDATING)
															{
																// The pause handler's animation starts even when the
																// pause came from the request flag or from Escape,
																// because play's EXIT waits on that handler.
																buttonPauseScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																gameInPause = true;
																// needGamePauseState stays true for the whole pause.
																// Only the exits from the pause screen clear it.
																if (!needGamePauseState)
																{
																	needGamePauseState = true;
																}
																// The music is paused, not stopped. PLAY ENTER's
																// re-entry branch then starts the in-game track
																// again on resume.
																AudioManager.PauseMusic();
																loopSubState = EXIT_STATE;
																loopNewState = PAUSE_STATE;
															}
															else
															{
																if (needGamePauseState)
																{
																	needGamePauseState = false;
																}
															}
														}
														else
														{
															// Closing a how-to panel takes two stages. The
															// resume tap sets HOW_TO_OFF, and the panel is torn
															// down once the button's press animation has
															// released. If howToManagerScript.Clear() returns
															// false, only the state is reset and the HUD is left
															// hidden.
															if (currentHowToPlayState == HOW_TO_OFF)
															{
																// Until Resume 02's animation releases, the how-to
																// panel stays up and the HUD stays hidden.
																if (buttonResume02Script.state == ButtonStandardHandler.RELEASED)
																{
																	if (howToManagerScript.Clear())
																	{
																		// Only a successful Clear unpauses the game and
																		// brings the HUD back.
																		gameInPause = false;
																		currentHowToPlayState = NONE;
																		buttonResume02Renderer.gameObject.SetActive(false);
																		buttonPauseRenderer.gameObject.SetActive(true);
																		// The touch controls are restored to match the
																		// control scheme. Jump and shoot appear without a
																		// gamepad, and move left and right also require
																		// touch (not tilt) movement.
																		if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS && UnityEngine.Input.touchSupported)
																		{
																			if (!isGamepadConnected)
																			{
																				buttonActionJumpRenderer.gameObject.SetActive(true);
																			}
																			if (!isGamepadConnected)
																			{
																				buttonActionShootRenderer.gameObject.SetActive(true);
																			}
																			if (!isTiltEnabled && !isGamepadConnected)
																			{
																				buttonActionMoveLeftRenderer.gameObject.SetActive(true);
																			}
																			if (!isTiltEnabled && !isGamepadConnected)
																			{
																				buttonActionMoveRightRenderer.gameObject.SetActive(true);
																			}
																		}
																		else
																		{
																			// Mouse platforms never show jump or move buttons,
																			// since those come from the keyboard and mouse. Only
																			// the shoot button returns, and only without a
																			// gamepad.
																			if (devicePlatform == PLATFORM_WINDOWS && UnityEngine.Input.touchSupported == false || devicePlatform == PLATFORM_EDITOR)
																			{
																				buttonActionJumpRenderer.gameObject.SetActive(false);
																				if (!isGamepadConnected)
																				{
																					buttonActionShootRenderer.gameObject.SetActive(true);
																				}
																				buttonActionMoveLeftRenderer.gameObject.SetActive(false);
																				buttonActionMoveRightRenderer.gameObject.SetActive(false);
																			}
																		}
																		// The distance, weapon icon and ammo text that were
																		// hidden when the panel opened come back here. The
																		// power-up offers and the mission frame do not.
																		textPlayScore.gameObject.SetActive(true);
																		eCurrentWpnRenderer.gameObject.SetActive(true);
																		textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
																		bgBlackRenderer.enabled = false;
																		UnityEngine.Color hiddenColor = bgBlackRenderer.material.color;
																		hiddenColor.a = 0f;
																		bgBlackRenderer.material.color = hiddenColor;
																	}
																	else
																	{
																		currentHowToPlayState = NONE;
																	}
																}
															}
															else
															{
																// A Resume 02 tap only requests the close. The
																// teardown happens on later frames, once the press
																// animation has released.
																if (buttonResume02Flag)
																{
																	buttonResume02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																	currentHowToPlayState = HOW_TO_OFF;
																}
																else
																{
																	// A how-to tip pauses the game and hides the whole
																	// HUD behind a half-dim overlay (alpha 0.5). It is
																	// not shown once the player has died.
																	if (needHowToPlayPause && PlayerHandler.causeOfDeath == PlayerHandler.NONE)
																	{
																		// needHowToPlayPause is a one-shot request and is
																		// cleared as soon as the panel opens.
																		gameInPause = true;
																		needHowToPlayPause = false;
																		currentHowToPlayState = HOW_TO_ON;
																		buttonResume02Renderer.gameObject.SetActive(true);
																		buttonPauseRenderer.gameObject.SetActive(false);
																		buttonLifeUpInGameRenderer.gameObject.SetActive(false);
																		textLifeUpCount.gameObject.SetActive(false);
																		textLifeUpMsg.gameObject.SetActive(false);
																		buttonInvincibilityInGameRenderer.gameObject.SetActive(false);
																		textInvincibilityCount.gameObject.SetActive(false);
																		buttonMegabombInGameRenderer.gameObject.SetActive(false);
																		textMegabombCount.gameObject.SetActive(false);
																		buttonActionJumpRenderer.gameObject.SetActive(false);
																		buttonActionShootRenderer.gameObject.SetActive(false);
																		buttonActionMoveLeftRenderer.gameObject.SetActive(false);
																		buttonActionMoveRightRenderer.gameObject.SetActive(false);
																		textPlayScore.gameObject.SetActive(false);
																		frameCurrentMissionScript.gameObject.SetActive(false);
																		eCurrentWpnRenderer.gameObject.SetActive(false);
																		// The ammo text is cleared rather than hidden, and
																		// its fade-in starts again when the panel closes.
																		textShootLeftScript.Clear();
																		bgBlackRenderer.enabled = true;
																		UnityEngine.Color dimColor = bgBlackRenderer.material.color;
																		dimColor.a = 0.5f;
																		bgBlackRenderer.material.color = dimColor;
																		howToManagerScript.Init();
																	}
																}
															}
															// The distance text is rebuilt only when the
															// distance changes, which avoids a string allocation
															// every frame.
															if (StageHandler.distTraveled != StageHandler.lastDistTraveled)
															{
																// These HUD updates are skipped only on frames where
																// the game-over or pause branch above was taken,
																// including a pause request that was dropped.
																textPlayScore.text = StageHandler.distTraveled + "m";
																StageHandler.lastDistTraveled = StageHandler.distTraveled;
															}
															// The life-up offer waits while invincibility is
															// being offered or the dragon is active. A pending
															// request is consumed even when no lives remain, and
															// in that case nothing is shown.
															if (needLifeUpButton && !showingInvincibilityButton && !PlayerHandler.enableDragon)
															{
																// needLifeUpButton is a one-shot request. It is
																// cleared here whether or not a life can be offered.
																needLifeUpButton = false;
																if (lifeCount > 0)
																{
																	buttonLifeUpInGameRenderer.gameObject.SetActive(true);
																	textLifeUpCount.gameObject.SetActive(true);
																	textLifeUpMsg.gameObject.SetActive(true);
																	textLifeUpCount.text = "x" + lifeCount;
																	// The countdown restarts at 0 only if it was idle
																	// (-1). A running countdown keeps its elapsed time.
																	if (!(lifeUpOfferTimer >= 0))
																	{
																		lifeUpOfferTimer = 0;
																	}
																	// The life-up, invincibility and megabomb offers all
																	// start their handlers with the same arguments, 2
																	// and 3.2.
																	buttonLifeUpScript.Init(2, 3.2f);
																}
															}
															else
															{
																// While no offer is running, the timer stays at -1,
																// so it counts only during an offer.
																if (!(lifeUpOfferTimer < 0))
																{
																	lifeUpOfferTimer += frameDelta;
																}
																// The life-up offer closes on a tap or after 6 s,
																// and either way the stage starts. Only a tap spends
																// a life and enables the life-up.
																if (buttonLifeUpInGameFlag || lifeUpOfferTimer >= 6f)
																{
																	// Worked example: the 6 s limit is measured in
																	// clamped frame time, so at a steady 10 fps it lasts
																	// about 9.6 s of real time.
																	lifeUpOfferTimer = -1f;
																	if (buttonLifeUpInGameFlag)
																	{
																		PlayerHandler.enableLifeUp = true;
																		if (lifeCount > 0)
																		{
																			lifeCount--;
																			UnityEngine.PlayerPrefs.SetInt("lifeCount", lifeCount);
																		}
																		AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
																	}
																	// The offer's button and texts are hidden either
																	// way, and startStageNow is raised so the stage can
																	// begin.
																	buttonLifeUpInGameRenderer.gameObject.SetActive(false);
																	textLifeUpCount.gameObject.SetActive(false);
																	textLifeUpMsg.gameObject.SetActive(false);
																	startStageNow = true;
																}
															}
															// Invincibility is offered only with how-to off and
															// no life-up offer showing. It is withdrawn on tap,
															// on death without a pending life-up, or as soon as
															// a life-up offer appears.
															if (needInvincibilityButton && !showingInvincibilityButton && enableHowToPlay == 0 && !buttonLifeUpInGameRenderer.gameObject.activeSelf)
															{
																// needInvincibilityButton is cleared only when the
																// offer actually appears. While how-to is on or a
																// life-up offer is visible, the request waits.
																needInvincibilityButton = false;
																showingInvincibilityButton = true;
																buttonInvincibilityInGameRenderer.gameObject.SetActive(true);
																textInvincibilityCount.gameObject.SetActive(true);
																// The label shows invincibilityDurationLevel − 1.
																// Level 1 therefore displays "Lv.0".
																textInvincibilityCount.text = "Lv." + (invincibilityDurationLevel - 1);
																// Example: invincibilityDurationLevel 4 is shown as
																// "Lv.3".
																buttonInvincibilityScript.Init(2, 3.2f);
															}
															else
															{
																if (buttonInvincibilityInGameFlag || (PlayerHandler.causeOfDeath != PlayerHandler.NONE && PlayerHandler.enableLifeUp == false) || buttonLifeUpInGameRenderer.gameObject.activeSelf)
																{
																	if (buttonInvincibilityInGameFlag)
																	{
																		// Taking the invincibility offer turns on the dragon
																		// mode. The dragon HUD block further down picks this
																		// up in the same frame.
																		PlayerHandler.enableDragon = true;
																		AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
																	}
																	showingInvincibilityButton = false;
																	buttonInvincibilityInGameRenderer.gameObject.SetActive(false);
																	textInvincibilityCount.gameObject.SetActive(false);
																}
															}
															// Unlike the life-up request, the megabomb request
															// is kept while how-to is on and is consumed once
															// how-to is off.
															if (needMegabombButton && !showingMegabombButton && enableHowToPlay == 0)
															{
																needMegabombButton = false;
																// With no megabombs left, the request is consumed
																// and nothing is shown.
																if (megabombCount > 0)
																{
																	showingMegabombButton = true;
																	textMegabombCount.text = "x" + megabombCount;
																	buttonMegabombInGameRenderer.gameObject.SetActive(true);
																	textMegabombCount.gameObject.SetActive(true);
																	buttonMegabombScript.Init(2, 3.2f);
																}
															}
															else
															{
																// The megabomb offer closes on tap or on death
																// without a pending life-up. Only a tap spends one
																// and enables the fireballs.
																if (buttonMegabombInGameFlag || (PlayerHandler.causeOfDeath != PlayerHandler.NONE && PlayerHandler.enableLifeUp == false))
																{
																	if (buttonMegabombInGameFlag)
																	{
																		PlayerHandler.enableFireballs = true;
																		if (megabombCount > 0)
																		{
																			megabombCount--;
																			UnityEngine.PlayerPrefs.SetInt("megabombCount", megabombCount);
																		}
																		AudioManager.PlaySoundFX(AudioManager.UI_BUTTON_SP_PRESSED);
																	}
																	// Clearing showingMegabombButton lets a new megabomb
																	// request be shown, and it stops Fire2 from raising
																	// the megabomb flag.
																	showingMegabombButton = false;
																	buttonMegabombInGameRenderer.gameObject.SetActive(false);
																	textMegabombCount.gameObject.SetActive(false);
																}
															}
															// A jump fires for an explicit jump press. In tilt
															// mode it also fires on a fresh touch that is not a
															// shoot press, or while the dragon is active on a
															// held touch. touchHeldFlag is set for held
															// (Moved/Stationary) touches, so with the dragon
															// enabled a held finger keeps jumping. Any press on
															// a power-up or pause button this frame suppresses
															// the action, so that tap does not also move the
															// player.
															if ((buttonActionJumpFlag || (isTiltEnabled && ((buttonActionShootFlag == false) || touchHeldFlag) && ((touchBeganFlag) || (touchHeldFlag && PlayerHandler.enableDragon)))) && !buttonMegabombInGameFlag && !buttonInvincibilityInGameFlag && !buttonLifeUpInGameFlag && !buttonPauseFlag)
															{
																// Worked cases in tilt mode: a fresh tap away from
																// the shoot button jumps, and a fresh tap on it only
																// shoots. With no new touch this frame, a held
																// finger jumps only while the dragon is on.
																PlayerHandler.executeJumpAction = true;
															}
															else
															{
																// Every execute flag is written on every frame that
																// reaches this point, so an action holds only while
																// its input does.
																PlayerHandler.executeJumpAction = false;
															}
															// Shoot, left and right share the jump gate. Their
															// flag must be up, and no power-up or pause flag may
															// be up in the same frame.
															if (buttonActionShootFlag && !buttonMegabombInGameFlag && !buttonInvincibilityInGameFlag && !buttonLifeUpInGameFlag && !buttonPauseFlag)
															{
																PlayerHandler.executeShootAction = true;
															}
															else
															{
																PlayerHandler.executeShootAction = false;
															}
															if (buttonActionMoveLeftFlag && !buttonMegabombInGameFlag && !buttonInvincibilityInGameFlag && !buttonLifeUpInGameFlag && !buttonPauseFlag)
															{
																PlayerHandler.executeMoveLeftAction = true;
															}
															else
															{
																PlayerHandler.executeMoveLeftAction = false;
															}
															if (buttonActionMoveRightFlag && !buttonMegabombInGameFlag && !buttonInvincibilityInGameFlag && !buttonLifeUpInGameFlag && !buttonPauseFlag)
															{
																PlayerHandler.executeMoveRightAction = true;
															}
															else
															{
																PlayerHandler.executeMoveRightAction = false;
															}
															// needEnemyScoreText, needPlaytimeScoreText and
															// needBossScoreText are one-shot requests that are
															// not set in this method. Each is cleared as it is
															// shown, and all are dropped on leaving play.
															if (needEnemyScoreText)
															{
																needEnemyScoreText = false;
																textEnemyCount.text = "Kills x" + ScoreHandler.enemiesKilledCount;
																// The points shown are EnemyHandler's latest enemy
																// score, not the running total.
																textEnemyScore.text = "+" + EnemyHandler.LATEST_ENEMY_SCORE + "pts";
																textEnemyCountScript.Init(SimpleTextHandler.START_FADE_IN);
																textEnemyScoreScript.Init(ScoreOnScreenHandler.START_FADE_IN);
															}
															if (needPlaytimeScoreText)
															{
																needPlaytimeScoreText = false;
																textPlaytimeMsgScript.Init(SimpleTextHandler.START_FADE_IN);
																textPlaytimeScoreScript.Init(SimpleTextHandler.START_FADE_IN);
															}
															if (needBossScoreText)
															{
																needBossScoreText = false;
																// The message escalates with the total bosses killed
																// in this run. Nine or more all show the top
																// message, and a count of 0 leaves the previous text
																// unchanged.
																int bossKilledCount = ScoreHandler.devilBossKilledCount + ScoreHandler.dragonBossKilledCount;
																// Only devil and dragon bosses count. Example: one
																// devil boss and two dragon bosses give 3, so the
																// message is "WELL DONE!" and the bonus line shows 3
																// × BOSS_ENEMY_SCORE.
																if (bossKilledCount == 1)
																{
																	textBossMsg.text = "NICE!";
																}
																else
																{
																	if (bossKilledCount == 2)
																	{
																		textBossMsg.text = "GOOD!";
																	}
																	else
																	{
																		if (bossKilledCount == 3)
																		{
																			textBossMsg.text = "WELL DONE!";
																		}
																		else
																		{
																			if (bossKilledCount == 4)
																			{
																				textBossMsg.text = "GREAT!";
																			}
																			else
																			{
																				if (bossKilledCount == 5)
																				{
																					textBossMsg.text = "WONDERFUL!";
																				}
																				else
																				{
																					if (bossKilledCount == 6)
																					{
																						textBossMsg.text = "AWESOME!";
																					}
																					else
																					{
																						if (bossKilledCount == 7)
																						{
																							textBossMsg.text = "SUPER!";
																						}
																						else
																						{
																							if (bossKilledCount == 8)
																							{
																								textBossMsg.text = "INCREDIBLE!";
																							}
																							else
																							{
																								if (bossKilledCount >= 9)
																								{
																									textBossMsg.text = "THE BEST!";
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
																// The shown bonus scales with the kill count. For
																// example, the third boss shows 3 ×
																// BOSS_ENEMY_SCORE.
																textBossScore.text = "+" + (EnemyHandler.BOSS_ENEMY_SCORE * bossKilledCount) + " pts";
																textBossMsgScript.Init(SimpleTextHandler.START_FADE_IN);
																textBossScoreScript.Init(SimpleTextHandler.START_FADE_IN);
															}
															// This is shown once per entry into play, when
															// SearchForMissions found missions still open.
															if (needCurrentMissionText)
															{
																needCurrentMissionText = false;
																frameCurrentMissionScript.Init();
																// The frame is started before the text is set, and
																// the text is the first mission whose status is
																// still 0.
																UpdateCurrentMissionText();
															}
															// The first enabled weapon in this order supplies
															// the ammo count. With none enabled the count is 0,
															// which triggers the disarmed branch once.
															int currentWpnShoots = 0;
															// The order matches the icon choice in
															// UpdateCurrentWpnUI, so the count and the icon
															// describe the same weapon.
															if (PlayerHandler.spearEnabled)
															{
																currentWpnShoots = PlayerHandler.currentSpearShoots;
															}
															else
															{
																if (PlayerHandler.daggerEnabled)
																{
																	currentWpnShoots = PlayerHandler.currentDaggerShoots;
																}
																else
																{
																	if (PlayerHandler.arrowsEnabled)
																	{
																		currentWpnShoots = PlayerHandler.currentArrowsShoots;
																	}
																	else
																	{
																		if (PlayerHandler.holyWaterEnabled)
																		{
																			currentWpnShoots = PlayerHandler.currentHolyWaterShoots;
																		}
																		else
																		{
																			if (PlayerHandler.swordEnabled)
																			{
																				currentWpnShoots = PlayerHandler.currentSwordShoots;
																			}
																		}
																	}
																}
															}
															// The text is rebuilt only when the count differs
															// from the last one shown, so an unchanged count
															// costs nothing per frame.
															if (lastShootCount != currentWpnShoots)
															{
																lastShootCount = currentWpnShoots;
																// The disarmed sound and the weapon UI update run
																// once per change to zero, because lastShootCount
																// then equals 0 until ammo changes again.
																if (currentWpnShoots > 0)
																{
																	if (currentWpnShoots < 10)
																	{
																		textShootLeft.text = "x00" + currentWpnShoots;
																	}
																	else
																	{
																		if (currentWpnShoots < 100)
																		{
																			textShootLeft.text = "x0" + currentWpnShoots;
																		}
																		else
																		{
																			textShootLeft.text = "x" + currentWpnShoots;
																		}
																	}
																}
																else
																{
																	// Reaching 0 shows "x000", fades the text in again
																	// and requests the icon update, which runs a few
																	// lines below in this same frame.
																	textShootLeft.text = "x000";
																	textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
																	needWpnUIUpdate = true;
																	AudioManager.PlaySoundFX(AudioManager.WPN_DISARMED);
																}
															}
															if (needWpnUIUpdate)
															{
																// With newRun false, UpdateCurrentWpnUI picks the
																// icon from the weapon flags and clears
																// needWpnUIUpdate.
																UpdateCurrentWpnUI(false);
															}
															// The dragon mode swaps the weapon HUD for an energy
															// bar. The swap runs once on the first dragon frame,
															// detected by the bar being inactive, and is
															// reversed once when the dragon ends.
															if (PlayerHandler.enableDragon)
															{
																if (!energyBarBackgroundRenderer.gameObject.activeSelf)
																{
																	energyBarBackgroundRenderer.gameObject.SetActive(true);
																	energyBarForegroundRenderer.gameObject.SetActive(true);
																	// The shoot button is hidden for the whole dragon
																	// mode. When the mode ends, it comes back only
																	// without a gamepad.
																	buttonActionShootRenderer.gameObject.SetActive(false);
																	if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS && UnityEngine.Input.touchSupported)
																	{
																		// In the dragon mode, jump is shown in touch mode.
																		// In tilt mode it is shown only while how-to is on.
																		// Precedence here is (how-to && tilt && no pad) ||
																		// (no tilt && no pad).
																		if (enableHowToPlay == 1 && isTiltEnabled && !isGamepadConnected || !isTiltEnabled && !isGamepadConnected)
																		{
																			buttonActionJumpRenderer.gameObject.SetActive(true);
																		}
																	}
																	// The weapon icon and ammo text are removed for the
																	// dragon mode and restored when it ends.
																	eCurrentWpnRenderer.gameObject.SetActive(false);
																	textShootLeftScript.Clear();
																}
																// specialModeLife is taken as a percentage. 100
																// fills the bar (scale y 1.0), 50 fills half, and
																// anything above 100 is capped at full.
																float energyBarFill = PlayerHandler.specialModeLife * 0.01f;
																// Example: specialModeLife 37 gives a y scale of
																// 0.37, and 140 is capped at 1. Only y changes, so
																// the bar fills along one axis.
																if (energyBarFill > 1f)
																{
																	energyBarFill = 1f;
																}
																UnityEngine.Vector3 barScale = energyBarForegroundTransform.localScale;
																barScale.y = energyBarFill;
																energyBarForegroundTransform.localScale = barScale;
															}
															else
															{
																// This runs once, on the first frame after the
																// dragon mode ends, and reverses the swap above.
																if (energyBarBackgroundRenderer.gameObject.activeSelf)
																{
																	energyBarBackgroundRenderer.gameObject.SetActive(false);
																	energyBarForegroundRenderer.gameObject.SetActive(false);
																	if (!isGamepadConnected)
																	{
																		buttonActionShootRenderer.gameObject.SetActive(true);
																	}
																	if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS && UnityEngine.Input.touchSupported)
																	{
																		if (enableHowToPlay == 1 && isTiltEnabled && !isGamepadConnected || !isTiltEnabled && !isGamepadConnected)
																		{
																			buttonActionJumpRenderer.gameObject.SetActive(true);
																		}
																		else
																		{
																			buttonActionJumpRenderer.gameObject.SetActive(false);
																		}
																	}
																	eCurrentWpnRenderer.gameObject.SetActive(true);
																	textShootLeftScript.Init(SimpleTextHandler.START_FADE_IN);
																	// When the dragon ends, the ammo text is reset from
																	// the spear count. lastShootCount -1 then corrects
																	// it to the active weapon on the next frame.
																	if (PlayerHandler.currentSpearShoots < 10)
																	{
																		textShootLeft.text = "x00" + PlayerHandler.currentSpearShoots;
																	}
																	else
																	{
																		if (PlayerHandler.currentSpearShoots < 100)
																		{
																			textShootLeft.text = "x0" + PlayerHandler.currentSpearShoots;
																		}
																		else
																		{
																			textShootLeft.text = "x" + PlayerHandler.currentSpearShoots;
																		}
																	}
																	lastShootCount = -1;
																}
															}
														}
													}
												}
												// Social gaming is updated every frame the stage is
												// active, including during fades and how-to pauses.
												SocialGaming.UpdateSocialGaming();
											}
										}
										else
										{
											if (loopSubState == EXIT_STATE)
											{
												// The exit is delayed until the pause button's
												// animation releases. This holds for a game-over
												// exit too, which is not started by the pause
												// button.
												if (buttonPauseScript.state == ButtonStandardHandler.RELEASED)
												{
													// All pending HUD requests are dropped on leaving
													// play, so none fires against a stale scene on
													// return.
													currentHowToPlayState = NONE;
													// currentHowToPlayState is reset so that an open
													// panel is not carried into pause, game over or
													// missions. gameInPause is left for the exits of
													// those screens to clear.
													needHowToPlayPause = false;
													needEnemyScoreText = false;
													needGirlScoreText = false;
													needPlaytimeScoreText = false;
													needBossScoreText = false;
													needCurrentMissionText = false;
													// Power-up offers that were visible when pausing are
													// re-requested, so they reappear after resume. Any
													// other exit discards them.
													if (loopNewState == PAUSE_STATE && buttonLifeUpInGameRenderer.gameObject.activeSelf)
													{
														// A life-up offer on screen when play is paused is
														// requested again, so it reappears on resume.
														// lifeUpOfferTimer is not reset here, so its
														// countdown keeps its elapsed time.
														needLifeUpButton = true;
													}
													else
													{
														needLifeUpButton = false;
													}
													if (loopNewState == PAUSE_STATE && buttonInvincibilityInGameRenderer.gameObject.activeSelf)
													{
														needInvincibilityButton = true;
														// showingInvincibilityButton is always cleared, so
														// the request can show the offer again after resume.
														showingInvincibilityButton = false;
													}
													else
													{
														needInvincibilityButton = false;
														showingInvincibilityButton = false;
													}
													if (loopNewState == PAUSE_STATE && buttonMegabombInGameRenderer.gameObject.activeSelf)
													{
														needMegabombButton = true;
														showingMegabombButton = false;
													}
													else
													{
														needMegabombButton = false;
														showingMegabombButton = false;
													}
													// The mission frame and the ammo text are cleared on
													// every exit from play.
													frameCurrentMissionScript.Clear();
													textShootLeftScript.Clear();
													// Sleep returns to the system setting on any exit
													// from play, including the exit into pause.
													if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS)
													{
														UnityEngine.Screen.sleepTimeout = -2;
													}
													if (!adsRemoved)
													{
														StartCoroutine_Auto(ShowBannerAd(true, 0));
													}
													// Play UPDATE sets only PAUSE, GAMEOVER and MISSIONS
													// as targets, and each is mapped here.
													if (loopNewState == PAUSE_STATE)
													{
														loopMainState = PAUSE_STATE;
													}
													else
													{
														if (loopNewState == GAMEOVER_STATE)
														{
															loopMainState = GAMEOVER_STATE;
														}
														else
														{
															if (loopNewState == MISSIONS_STATE)
															{
																loopMainState = MISSIONS_STATE;
															}
														}
													}
													loopSubState = ENTER_STATE;
													loopPrevState = PLAY_STATE;
													loopNewState = NONE;
												}
											}
										}
									}
								}
								else
								{
									if (loopMainState == PAUSE_STATE)
									{
										if (loopSubState == ENTER_STATE)
										{
											// Pause ENTER runs for one frame. It dims the scene
											// behind a half-opaque overlay and starts the pause
											// text fade-in and the screen transition together.
											ActivateUI();
											bgBlackRenderer.enabled = true;
											UnityEngine.Color dimColor = bgBlackRenderer.material.color;
											dimColor.a = 0.5f;
											bgBlackRenderer.material.color = dimColor;
											textPauseScript.Init(SimpleTextHandler.START_FADE_IN);
											pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 4f, 0.7f);
											pulseAngle = 0;
											loopSubState = UPDATE_STATE;
										}
										else
										{
											if (loopSubState == UPDATE_STATE)
											{
												// The pause text finishes its fade-in (DONE) and is
												// cleared to idle (NONE). From then on it pulses,
												// and the pause sound plays at that moment.
												if (textPauseScript.state == SimpleTextHandler.DONE)
												{
													textPauseScript.Clear();
													// UI_PAUSE plays when the text finishes fading in,
													// not when pause is entered.
													AudioManager.PlaySoundFX(AudioManager.UI_PAUSE);
												}
												else
												{
													if (textPauseScript.state == NONE)
													{
														// The pause text pulses by ±0.05 at 6 rad/s, as the
														// credits text does.
														pulseAngle += frameDelta;
														scaleValue = UnityEngine.Mathf.Sin(pulseAngle * 6) * 0.05f;
														((UnityEngine.Transform) textPause.GetComponent(typeof(UnityEngine.Transform))).localScale = new UnityEngine.Vector3(1f, 1f, 1f) + new UnityEngine.Vector3(scaleValue, scaleValue, 0f);
													}
												}
												// Escape resumes play on this screen, just as it
												// retries on the game over screen.
												if (buttonResume01Flag || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
												{
													// Resume and menu are accepted only after both the
													// screen transition and the title text animation are
													// idle. This prevents a second exit from starting
													// mid-animation.
													if (pauseScreenTransitionScript.state == ScreenTransition.NONE && textPauseScript.state == SimpleTextHandler.NONE)
													{
														buttonResume01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
														// The pause text fades out while the exit runs; the
														// exit branches do not wait for it.
														textPauseScript.Init(SimpleTextHandler.START_FADE_OUT);
														loopSubState = EXIT_STATE;
														loopNewState = PLAY_STATE;
													}
												}
												else
												{
													if (buttonMenu01Flag && pauseScreenTransitionScript.state == ScreenTransition.NONE && textPauseScript.state == SimpleTextHandler.NONE)
													{
														buttonMenu01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
														// Clear(true) runs as soon as the menu is chosen,
														// before the fade-out. ClearFinal completes the
														// teardown once the overlay is opaque.
														textPauseScript.Init(SimpleTextHandler.START_FADE_OUT);
														// Leaving for the menu clears the stage right away.
														// The retry path clears with false instead and
														// leaves the rest to ClearFinal later.
														stageScript.Clear(true);
														loopSubState = EXIT_STATE;
														loopNewState = MAIN_STATE;
													}
												}
											}
											else
											{
												if (loopSubState == EXIT_STATE)
												{
													// Resume waits for Resume 01's animation, then for a
													// speed 6 fade-out of the pause screen, and only
													// then unpauses.
													if (loopNewState == PLAY_STATE && buttonResume01Script.state == ButtonStandardHandler.RELEASED)
													{
														if (pauseScreenTransitionScript.state == ScreenTransition.NONE)
														{
															pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
														}
														else
														{
															if (pauseScreenTransitionScript.state == ScreenTransition.DONE)
															{
																pauseScreenTransitionScript.Clear();
																gameInPause = false;
																// Until here needGamePauseState stayed true, which
																// also kept OnApplicationPause from raising a second
																// request.
																needGamePauseState = false;
																// The overlay is switched off at alpha 0. PLAY's
																// re-entry fade-in therefore finishes on its first
																// frame, since 0 minus frameDelta is already below
																// 0.
																bgBlackRenderer.enabled = false;
																UnityEngine.Color clearedColor = bgBlackRenderer.material.color;
																clearedColor.a = 0f;
																bgBlackRenderer.material.color = clearedColor;
																// After the pause overlay is cleared, PLAY re-enters
																// with the stage still UPDATING, which takes the
																// light re-entry path.
																stageScript.CleanUpScene();
																// CleanUpScene and CleanUp run while the game is
																// still paused, just before PLAY ENTER.
																CleanUp();
																loopMainState = PLAY_STATE;
																loopSubState = ENTER_STATE;
																loopPrevState = PAUSE_STATE;
																loopNewState = NONE;
															}
														}
													}
													else
													{
														// The way to the menu from pause goes through the
														// opaque overlay, because the in-game and menu asset
														// sets are swapped.
														if (loopNewState == MAIN_STATE && buttonMenu01Script.state == ButtonStandardHandler.RELEASED)
														{
															// The loading text acts as a run-once guard: it is
															// off only on the first exit frame, so the fade-out
															// starts exactly once.
															if (!textLoading.gameObject.activeSelf)
															{
																// MAIN ENTER hides textLoading again on returns from
																// pause and game over, so on the next exit this
																// block runs once more.
																textLoading.gameObject.SetActive(true);
																((UnityEngine.Renderer) textLoading.GetComponent(typeof(UnityEngine.Renderer))).enabled = true;
																textPause.gameObject.SetActive(false);
																if (pauseScreenTransitionScript.state == ScreenTransition.NONE)
																{
																	pauseScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
																}
															}
															UnityEngine.Color fadeOutColor = bgBlackRenderer.material.color;
															fadeOutColor.a = bgBlackRenderer.material.color.a + frameDelta;
															bgBlackRenderer.material.color = fadeOutColor;
															// From pause's 0.5 alpha, the overlay reaches 1 in
															// about half a second. The switch waits for that and
															// for the transition's DONE.
															if (bgBlackRenderer.material.color.a >= 1f && pauseScreenTransitionScript.state == ScreenTransition.DONE)
															{
																pauseScreenTransitionScript.Clear();
																// Both pause flags are cleared before returning to
																// the menu, so the next run starts unpaused.
																gameInPause = false;
																needGamePauseState = false;
																UnityEngine.Color finalColor = bgBlackRenderer.material.color;
																finalColor.a = 1f;
																bgBlackRenderer.material.color = finalColor;
																// Menu assets load only after the stage and in-game
																// assets are released, behind a fully opaque
																// overlay.
																stageScript.ClearFinal();
																UnloadInGameAssets();
																CleanUp();
																LoadMenuAssets();
																loopMainState = MAIN_STATE;
																loopSubState = ENTER_STATE;
																loopPrevState = PAUSE_STATE;
																loopNewState = NONE;
															}
														}
													}
												}
											}
										}
									}
									else
									{
										if (loopMainState == GAMEOVER_STATE)
										{
											if (loopSubState == ENTER_STATE)
											{
												// Game over ENTER runs for one frame, whether the
												// screen is reached from play, from missions or back
												// from the shop.
												ActivateUI();
												// Combo stats are flushed before the statistics
												// texts are built, presumably so the totals shown
												// include the last combo.
												ScoreHandler.FlushComboStats();
												// Returning from the in-game shop restores the
												// banner state that was changed on entering the
												// shop.
												if (isInGameShopping)
												{
													isInGameShopping = false;
													// Returning from the shop starts the banner again
													// with true. The first arrival from play already did
													// so when play exited.
													if (!adsRemoved)
													{
														StartCoroutine_Auto(ShowBannerAd(true, 0));
													}
												}
												((UnityEngine.Transform) shopItemsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).parent = ((UnityEngine.Transform) mainScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).parent.parent;
												((UnityEngine.Transform) shopItemsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).position = ((UnityEngine.Transform) mainScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).position;
												((UnityEngine.Transform) shopItemsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).rotation = ((UnityEngine.Transform) mainScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).rotation;
												((UnityEngine.Transform) shopItemsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).localScale = ((UnityEngine.Transform) mainScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).localScale;
												((UnityEngine.Transform) shopCoinsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).parent = ((UnityEngine.Transform) mainScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).parent.parent;
												((UnityEngine.Transform) shopCoinsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).position = ((UnityEngine.Transform) mainScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).position;
												((UnityEngine.Transform) shopCoinsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).rotation = ((UnityEngine.Transform) mainScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).rotation;
												((UnityEngine.Transform) shopCoinsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).localScale = ((UnityEngine.Transform) mainScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).localScale;
												// The shop screens are reparented back under the
												// menu's root at the menu transform. The game-over
												// exit to the shop moves them next to the game-over
												// screen, and this undoes that move.
												textStatBonusPlaytime.text = "Distance : " + StageHandler.distTraveled + "m";
												// The statistics are rebuilt from this run's
												// counters on every entry, so a return from the shop
												// shows the same run.
												textStatEnemiesKilled.text = "Enemies Killed : " + ScoreHandler.enemiesKilledCount;
												// The star line shows the count with a fixed " x 50
												// coins" label. The value per star itself is set
												// elsewhere.
												textStatStarsPicked.text = ": " + ScoreHandler.starsPickedCount + " x 50 coins";
												textStatCoinsCollected.text = ": +" + ScoreHandler.coinsCollectedCount + " coins";
												textStatTotalScore.text = "Total Score : " + ScoreHandler.currentScore + " pts";
												// The overlay is half-dimmed on every entry,
												// including the return from the shop.
												bgBlackRenderer.enabled = true;
												UnityEngine.Color dimColor = bgBlackRenderer.material.color;
												dimColor.a = 0.5f;
												bgBlackRenderer.material.color = dimColor;
												textGameOverScript.Init(SimpleTextHandler.START_FADE_IN);
												gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 4f, 0.7f);
												pulseAngle = 0;
												loopSubState = UPDATE_STATE;
											}
											else
											{
												if (loopSubState == UPDATE_STATE)
												{
													// When the game-over text finishes its fade-in, iOS
													// and Windows show an interstitial. Android shows
													// one later, when leaving this screen.
													if (textGameOverScript.state == SimpleTextHandler.DONE)
													{
														// Unused assets are released once per visit, when
														// the title finishes fading in.
														CleanUp();
														if (!adsRemoved)
														{
															if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_WINDOWS)
															{
																ShowAnInterstitialAd();
															}
														}
														// Clearing the text sets the idle state that the
														// buttons below check, so no button works until the
														// title has finished fading in.
														textGameOverScript.Clear();
													}
													else
													{
														if (textGameOverScript.state == NONE)
														{
															pulseAngle += frameDelta;
															scaleValue = UnityEngine.Mathf.Sin(pulseAngle * 6) * 0.05f;
															((UnityEngine.Transform) textGameOver.GetComponent(typeof(UnityEngine.Transform))).localScale = new UnityEngine.Vector3(1f, 1f, 1f) + new UnityEngine.Vector3(scaleValue, scaleValue, 0f);
														}
													}
													// On this screen, Escape triggers Retry.
													if (buttonRetryFlag || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
													{
														if (gameoverScreenTransitionScript.state == ScreenTransition.NONE && textGameOverScript.state == SimpleTextHandler.NONE)
														{
															buttonRetryScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
															textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
															// A retry clears the stage without the full
															// teardown. ClearFinal below finishes it once the
															// screen is black, and PLAY then re-enters with a
															// player recreated by CreatePlayer.
															stageScript.Clear(false);
															// Retry keeps the in-game assets; only the stage is
															// cleared and rebuilt.
															loopSubState = EXIT_STATE;
															loopNewState = PLAY_STATE;
														}
													}
													else
													{
														if (buttonMenu02Flag && gameoverScreenTransitionScript.state == ScreenTransition.NONE && textGameOverScript.state == SimpleTextHandler.NONE)
														{
															buttonMenu02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
															textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
															// Menu uses the full Clear(true), as the menu choice
															// in pause does, because the in-game assets are
															// unloaded on the way out.
															stageScript.Clear(true);
															loopSubState = EXIT_STATE;
															loopNewState = MAIN_STATE;
														}
														else
														{
															if (buttonShop02Flag && gameoverScreenTransitionScript.state == ScreenTransition.NONE && textGameOverScript.state == SimpleTextHandler.NONE)
															{
																// Going to the shop does not clear the stage. The
																// run stays in place, and game over is shown again
																// after the shop.
																buttonShop02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																textGameOverScript.Init(SimpleTextHandler.START_FADE_OUT);
																loopSubState = EXIT_STATE;
																loopNewState = SHOP_ITEMS_STATE;
															}
														}
													}
												}
												else
												{
													if (loopSubState == EXIT_STATE)
													{
														// Retry and Menu both fade the overlay at 1 alpha
														// per second from game over's 0.5, which takes about
														// half a second. Shop uses only the screen
														// transition.
														if (loopNewState == PLAY_STATE && buttonRetryScript.state == ButtonStandardHandler.RELEASED)
														{
															// textLoading's active state guards this block, as
															// on the path from pause to the menu.
															if (!textLoading.gameObject.activeSelf)
															{
																textLoading.gameObject.SetActive(true);
																((UnityEngine.Renderer) textLoading.GetComponent(typeof(UnityEngine.Renderer))).enabled = true;
																if (isGamepadConnected)
																{
																	textGamePadConnected.gameObject.SetActive(true);
																}
																else
																{
																	textGamePadConnected.gameObject.SetActive(false);
																}
																if (gameoverScreenTransitionScript.state == ScreenTransition.NONE)
																{
																	gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
																}
															}
															UnityEngine.Color fadeOutColor = bgBlackRenderer.material.color;
															fadeOutColor.a = bgBlackRenderer.material.color.a + frameDelta;
															bgBlackRenderer.material.color = fadeOutColor;
															if (bgBlackRenderer.material.color.a >= 1f && gameoverScreenTransitionScript.state == ScreenTransition.DONE)
															{
																// Android's game-over interstitial is shown at the
																// moment of leaving, with the overlay fully black.
																if (!adsRemoved && (devicePlatform == PLATFORM_ANDROID))
																{
																	ShowAnInterstitialAd();
																}
																gameoverScreenTransitionScript.Clear();
																gameInPause = false;
																// needGameOverState stays true until this point. It
																// is cleared here so the next run starts without a
																// pending game over.
																needGameOverState = false;
																UnityEngine.Color finalColor = bgBlackRenderer.material.color;
																finalColor.a = 1f;
																bgBlackRenderer.material.color = finalColor;
																// In-game assets stay loaded on retry, so unlike the
																// menu path only CleanUp runs here.
																stageScript.ClearFinal();
																CleanUp();
																// PLAY ENTER with loopPrevState GAMEOVER recreates
																// the player if the stage is UPDATING, or runs the
																// full first-entry setup if the stage state is NONE.
																loopMainState = PLAY_STATE;
																loopSubState = ENTER_STATE;
																loopPrevState = GAMEOVER_STATE;
																loopNewState = NONE;
															}
														}
														else
														{
															if (loopNewState == MAIN_STATE && buttonMenu02Script.state == ButtonStandardHandler.RELEASED)
															{
																if (!textLoading.gameObject.activeSelf)
																{
																	textLoading.gameObject.SetActive(true);
																	((UnityEngine.Renderer) textLoading.GetComponent(typeof(UnityEngine.Renderer))).enabled = true;
																	if (gameoverScreenTransitionScript.state == ScreenTransition.NONE)
																	{
																		gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
																	}
																}
																UnityEngine.Color fadeOutColor = bgBlackRenderer.material.color;
																fadeOutColor.a = bgBlackRenderer.material.color.a + frameDelta;
																bgBlackRenderer.material.color = fadeOutColor;
																if (bgBlackRenderer.material.color.a >= 1f && gameoverScreenTransitionScript.state == ScreenTransition.DONE)
																{
																	if (!adsRemoved && (devicePlatform == PLATFORM_ANDROID))
																	{
																		ShowAnInterstitialAd();
																	}
																	gameoverScreenTransitionScript.Clear();
																	gameInPause = false;
																	needGameOverState = false;
																	UnityEngine.Color finalColor = bgBlackRenderer.material.color;
																	finalColor.a = 1f;
																	bgBlackRenderer.material.color = finalColor;
																	stageScript.ClearFinal();
																	// In-game assets are unloaded before CleanUp and the
																	// menu load, the reverse of the swap from stage
																	// select to play.
																	UnloadInGameAssets();
																	CleanUp();
																	LoadMenuAssets();
																	loopMainState = MAIN_STATE;
																	loopSubState = ENTER_STATE;
																	loopPrevState = GAMEOVER_STATE;
																	loopNewState = NONE;
																}
															}
															else
															{
																// The shop is entered from game over without the
																// black overlay; only the screen transition fades.
																if (loopNewState == SHOP_ITEMS_STATE && buttonShop02Script.state == ButtonStandardHandler.RELEASED)
																{
																	if (gameoverScreenTransitionScript.state == ScreenTransition.NONE)
																	{
																		gameoverScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
																	}
																	else
																	{
																		if (gameoverScreenTransitionScript.state == ScreenTransition.DONE)
																		{
																			gameoverScreenTransitionScript.Clear();
																			// Entering the shop from game over sets
																			// isInGameShopping, which makes its back button
																			// return here. GAMEOVER ENTER clears the flag again
																			// on return.
																			isInGameShopping = true;
																			((UnityEngine.Transform) shopItemsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).parent = ((UnityEngine.Transform) gameoverScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).parent.parent;
																			((UnityEngine.Transform) shopItemsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).position = ((UnityEngine.Transform) gameoverScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).position;
																			((UnityEngine.Transform) shopItemsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).rotation = ((UnityEngine.Transform) gameoverScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).rotation;
																			((UnityEngine.Transform) shopItemsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).localScale = ((UnityEngine.Transform) gameoverScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).localScale;
																			((UnityEngine.Transform) shopCoinsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).parent = ((UnityEngine.Transform) gameoverScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).parent.parent;
																			((UnityEngine.Transform) shopCoinsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).position = ((UnityEngine.Transform) gameoverScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).position;
																			((UnityEngine.Transform) shopCoinsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).rotation = ((UnityEngine.Transform) gameoverScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).rotation;
																			((UnityEngine.Transform) shopCoinsScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).localScale = ((UnityEngine.Transform) gameoverScreenTransitionScript.GetComponent(typeof(UnityEngine.Transform))).localScale;
																			// The banner is started with false on entering the
																			// shop, and GAMEOVER ENTER starts it again with true
																			// on the way back.
																			if (!adsRemoved)
																			{
																				StartCoroutine_Auto(ShowBannerAd(false, 0));
																			}
																			// Shop ENTER builds the shop UI as usual.
																			// isInGameShopping changes only where its back
																			// button leads.
																			loopMainState = SHOP_ITEMS_STATE;
																			loopSubState = ENTER_STATE;
																			loopPrevState = GAMEOVER_STATE;
																			loopNewState = NONE;
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
										else
										{
											if (loopMainState == MISSIONS_STATE)
											{
												if (loopSubState == ENTER_STATE)
												{
													// Missions ENTER runs for one frame and dims the
													// play scene behind a half-opaque overlay.
													ActivateUI();
													bgBlackRenderer.enabled = true;
													UnityEngine.Color dimColor = bgBlackRenderer.material.color;
													dimColor.a = 0.5f;
													bgBlackRenderer.material.color = dimColor;
													textMissionsScript.Init(SimpleTextHandler.START_FADE_IN);
													missionsScreenTransitionScript.Init(ScreenTransition.START_FADE_IN, 4f, 0.7f);
													pulseAngle = 0;
													loopSubState = UPDATE_STATE;
												}
												else
												{
													if (loopSubState == UPDATE_STATE)
													{
														if (textMissionsScript.state == SimpleTextHandler.DONE)
														{
															textMissionsScript.Clear();
															// The mission-complete sound plays when the title
															// finishes fading in.
															AudioManager.PlaySoundFX(AudioManager.UI_MISSION_COMPLETE);
														}
														else
														{
															if (textMissionsScript.state == NONE)
															{
																pulseAngle += frameDelta;
																// The missions title pulses more gently than the
																// others: ±0.02 at 5 rad/s, a period of about 1.26
																// s.
																scaleValue = UnityEngine.Mathf.Sin(pulseAngle * 5) * 0.02f;
																((UnityEngine.Transform) textMissions.GetComponent(typeof(UnityEngine.Transform))).localScale = new UnityEngine.Vector3(1f, 1f, 1f) + new UnityEngine.Vector3(scaleValue, scaleValue, 0f);
															}
														}
														// The missions screen only leads on to game over.
														// Back and resume both go there after the fade-out.
														if (buttonResume03Flag || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
														{
															// As on the pause and game over screens, the button
															// acts only once both the transition and the title
															// are idle.
															if (missionsScreenTransitionScript.state == ScreenTransition.NONE && textMissionsScript.state == SimpleTextHandler.NONE)
															{
																buttonResume03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON_PRESSED);
																textMissionsScript.Init(SimpleTextHandler.START_FADE_OUT);
																loopSubState = EXIT_STATE;
																// The mission completed in play was already marked
																// and saved. This screen only shows it before game
																// over.
																loopNewState = GAMEOVER_STATE;
															}
														}
													}
													else
													{
														if (loopSubState == EXIT_STATE && buttonResume03Script.state == ButtonStandardHandler.RELEASED)
														{
															if (missionsScreenTransitionScript.state == ScreenTransition.NONE)
															{
																// The missions screen fades out without touching the
																// overlay, and game over ENTER sets the overlay to
																// 0.5 again.
																missionsScreenTransitionScript.Init(ScreenTransition.START_FADE_OUT, 6f, 0f);
															}
															else
															{
																if (missionsScreenTransitionScript.state == ScreenTransition.DONE)
																{
																	missionsScreenTransitionScript.Clear();
																	// Game over ENTER does not test loopPrevState, so
																	// the screen looks the same as after a direct game
																	// over.
																	loopMainState = GAMEOVER_STATE;
																	loopSubState = ENTER_STATE;
																	loopPrevState = MISSIONS_STATE;
																	loopNewState = NONE;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
