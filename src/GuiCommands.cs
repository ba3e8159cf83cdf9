/*
 * Draws an immediate-mode Unity GUI with two screens: an in-game toolbar (shuffle, undo, undo all,
 * reset, zoom, sound, settings) and a settings screen of eleven rows. Start sizes every button
 * once from the screen size, and OnGUI reads the private state field on each GUI event to pick the
 * screen to draw. Update lets Escape leave settings or quit the application. Button handlers call
 * the Solver, AutomaticCommands and GameConfig singletons, and each settings toggle or color
 * change is written out with GameConfig.Save. OnGUI saves GUI.skin before drawing and restores it
 * at the end, so the icon skin never carries over to the next event.
 */
using UnityEngine;

public class GuiCommands : MonoBehaviour {
	
	private float screenWidth;
	private float screenHeight;

	public Texture2D zoomInIcon;
	public Texture2D zoomOutIcon;
	public Texture2D sfxOffIcon;
	public Texture2D sfxOnIcon;
	public Texture2D hintsOffIcon;
	public Texture2D hintsOnIcon;

	public Texture2D settingsIcon;

	public GUISkin guiSkin;
	
	/// <summary>
	/// Starting sizes for the text and icon buttons; Start shrinks them on small screens.
	/// </summary>
	private float buttonWidth = 100f;
	private float buttonHeight = 50f;
	private float imageButtonWidth = 50;
	
	/// <summary>
	/// Placeholder values that Start always replaces before the first OnGUI call.
	/// </summary>
	private float configWidthPadding = 10f;
	private float configHeightPadding = 10f;
	private float configButtonHeight = 10f;
	private float configButtonWidth = 10f;
	private float configButtonHalfWidth = 10f;
	
	private GUISkin defaultSkin;
	
	/// <summary>
	/// Selects which screen OnGUI draws; it is changed by the settings button, the Back button and
	/// Escape.
	/// </summary>
	private State state = State.IN_GAME;
	
	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		// Set adaptive buttonWidth and imageButtonWidth
		Debug.Log("screen width:" + screenWidth + ";" + (50f + (2*buttonWidth) + (2*imageButtonWidth)));
		// The top row holds two text buttons and two icon buttons with five 10px gaps, so it needs
		// 50 plus their widths. At a width of 300 (default need 350): icon = 250/6 ≈ 41.7 and text
		// = 83.3, which fills exactly 300.
		if(50f + (2*buttonWidth) + (2*imageButtonWidth) >= screenWidth) {
			imageButtonWidth = (screenWidth - 50f) / 6f;
			buttonWidth = imageButtonWidth * 2f;
			Debug.Log("new width:" + buttonWidth);
		}
		// Set adaptive buttonHeight in case the screen is not wide enough
		if(30f + (2*buttonHeight) >= (0.15f * screenHeight)) {
			buttonHeight = (0.15f * screenHeight - 30f) / 2f;
		}
		
		// We need 11 line button for the config screen
		int totalLines = 11;
		// Eleven rows need twelve 10px gaps (120px), so at 130 or more each row keeps about 1px or
		// more; at 720 high a row is (720-120)/11 ≈ 54.5. Below that, the gaps are dropped and the
		// height is split evenly.
		if(screenHeight >= 130f) {
			// Compute best configButtonHeight
			configButtonHeight = (screenHeight - ((totalLines + 1) * 10)) / totalLines;
			configHeightPadding = 10f;
		}
		else {
			// Screen too small
			configButtonHeight = screenHeight / totalLines;
			configHeightPadding = 0f;
		}
		
		// Now the config width
		if(screenWidth >= 40f) {
			configButtonWidth = screenWidth - (20f);
			configWidthPadding = 10f;
		}
		else {
			configButtonWidth = screenWidth;
			configWidthPadding = 0f;
		}
		
		// Two buttons share the last row with three paddings; at 800 wide each is (800-30)/2 =
		// 385.
		configButtonHalfWidth = (screenWidth - (3 * configWidthPadding)) / 2;
	}
	
	void Update() {
		// Escape acts as back from settings; from the game screen it quits.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(state == State.CONFIG) {
				state = State.IN_GAME;
			}
			else {
				Application.Quit();
			}
		}
	}
	
	void OnGUI() {
		if(state == State.IN_GAME) {
			// Stored so the skin can be put back at the end of OnGUI after the icon skin is
			// applied.
			defaultSkin = GUI.skin;
			// Shuffle commands
			if(Solver.GetInstance().AllowCommands()) {
				GUI.enabled = true;
			}
			else {
				GUI.enabled = false;
			}
			
			// Button 1 : shuffle
			if(GUI.Button (new Rect(10,10,buttonWidth,buttonHeight), ("Shuffle 5"))) {
				AutomaticCommands.GetInstance().RandomCommands(5);
			}
			
			// Button 2 - undo
			if(GUI.Button (new Rect(20+buttonWidth,10,buttonWidth,buttonHeight), ("Undo"))) {
				Solver.GetInstance().Undo();
			}
			
			// Button 3 - undo all
			if(GUI.Button (new Rect(20+buttonWidth,20+buttonHeight,buttonWidth,buttonHeight), ("Undo All"))) {
				// Undo All is carried out by Solver.Solve.
				Solver.GetInstance().Solve();
			}			
			GUI.enabled = true;
			
			// Button 4 - reset
			if(GUI.Button (new Rect(10,20+buttonHeight,buttonWidth,buttonHeight), ("Reset"))) {
				AutomaticCommands.GetInstance().ResetGame();
			}
			
			// Change skin for icon buttons
			GUI.skin = guiSkin;
			
			// Button 5 - zoom in
			if(GUI.RepeatButton(new Rect(screenWidth - 10 - (imageButtonWidth), 10, imageButtonWidth, buttonHeight), zoomInIcon)) {
				if(Camera.mainCamera.isOrthoGraphic) {
					Camera.mainCamera.orthographicSize -= 0.1f;
					if(Camera.mainCamera.orthographicSize < 1f) {
						Camera.mainCamera.orthographicSize = 1f;
					}
				}
				else {
					// stay where we're at, no zoom in so close
					if(Camera.mainCamera.transform.position.magnitude >= 5f) {
						Camera.mainCamera.transform.position += 0.1f*Camera.mainCamera.transform.forward;
					}
				}
			}
			
			// Button 6 - zoom out
			if(GUI.RepeatButton(new Rect(screenWidth - 10 - (imageButtonWidth), 20+buttonHeight, imageButtonWidth, buttonHeight), zoomOutIcon)) {
				if(Camera.mainCamera.isOrthoGraphic) {
					Camera.mainCamera.orthographicSize += 0.1f;
					if(Camera.mainCamera.orthographicSize > 10f) {
						Camera.mainCamera.orthographicSize = 10f;
					}
				}
				else {
					// stay where we're at, no zoom out so far
					if(Camera.mainCamera.transform.position.magnitude <= 15f) {
						Camera.mainCamera.transform.position -= 0.1f*Camera.mainCamera.transform.forward;
					}
				}
			}
			
			// Button 7 - sfx
			if(GameConfig.GetInstance().sfx) {
				if(GUI.Button (new Rect(screenWidth - 20 - (2*imageButtonWidth), 10, imageButtonWidth, buttonHeight), (sfxOnIcon))) {
					GameConfig.GetInstance().sfx = false;
				}
			}
			else {
				if(GUI.Button (new Rect(screenWidth - 20 - (2*imageButtonWidth), 10, imageButtonWidth, buttonHeight), (sfxOffIcon))) {
					GameConfig.GetInstance().sfx = true;
				}
			}
			
			// Button 8 - go to settings
			if(GUI.Button (new Rect(screenWidth - 20 - (2*imageButtonWidth), 20+buttonHeight, imageButtonWidth, buttonHeight), (settingsIcon))) {
				state = State.CONFIG;
			}
		}
		else if(state == State.CONFIG) {
			defaultSkin = GUI.skin;
			
			// Config buttons

			
			// First button
			int line = 0;
			if(GameConfig.GetInstance().hints) {
				if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), ("Hints : ON"))) {
					GameConfig.GetInstance().hints = false;
					// Save new configuration to file
					GameConfig.GetInstance().Save();
				}
			}
			else {
				if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), ("Hints : OFF"))) {
					GameConfig.GetInstance().hints = true;
					// Save new configuration to file
					GameConfig.GetInstance().Save();
				}
			}
			
			// Second button
			line = 1;
			if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), ("Reset Camera"))) {
				// Clears the saved data of the main camera's PersistentTransform when it has one;
				// without that component the button does nothing.
				PersistentTransform camtransform = Camera.mainCamera.GetComponent<PersistentTransform>();
				if(camtransform != null) {
					camtransform.ClearData();
				}
			}
			
			// Third button
			line = 2;
			if(GameConfig.GetInstance().doubleMovement) {
				if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), ("Middle Layer Move (Experimental) : ON"))) {
					GameConfig.GetInstance().doubleMovement = false;
					// Save new configuration to file
					GameConfig.GetInstance().Save();
				}
			}
			else {
				if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), ("Middle Layer Move (Experimental) : OFF"))) {
					GameConfig.GetInstance().doubleMovement = true;
					// Save new configuration to file
					GameConfig.GetInstance().Save();
				}
			}
			
			// Fourth button
			line = 3;
			if(GameConfig.GetInstance().horizSwipe) {
				if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), ("Horiz. Swipe (Experimental) : ON"))) {
					GameConfig.GetInstance().horizSwipe = false;
					// Save new configuration to file
					GameConfig.GetInstance().Save();
				}
			}
			else {
				if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), ("Horiz. Swipe (Experimental) : OFF"))) {
					GameConfig.GetInstance().horizSwipe = true;
					// Save new configuration to file
					GameConfig.GetInstance().Save();
				}
			}
			
			// Front Color
			line = 4;
			// Each color row shows the face's current color name, and a click moves it to the next
			// entry in GameConfig.colors, wrapping to index 0 after the last (with six colors,
			// index 5 goes to 0). ReloadColors is called before Save so the new color is applied.
			int colorIdxFront = GameConfig.GetInstance().GetColorIndexByColor(GameConfig.GetInstance().frontColorString);
			if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), "Front Color (Red) : " + GameConfig.GetInstance().frontColorString)) {
				colorIdxFront++;
				if(colorIdxFront >= GameConfig.GetInstance().colors.Length) {
					colorIdxFront = 0;
				}
				GameConfig.GetInstance().frontColorString = GameConfig.GetInstance().colors[colorIdxFront];
				GameConfig.GetInstance().ReloadColors();
				// Save new configuration to file
				GameConfig.GetInstance().Save();
			}
			
			// Right Color
			line = 5;
			// Same cycling as the front color, for the right face.
			int colorIdxRight = GameConfig.GetInstance().GetColorIndexByColor(GameConfig.GetInstance().rightColorString);
			if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), "Right Color (Green) : " + GameConfig.GetInstance().rightColorString)) {
				colorIdxRight++;
				if(colorIdxRight >= GameConfig.GetInstance().colors.Length) {
					colorIdxRight = 0;
				}
				GameConfig.GetInstance().rightColorString = GameConfig.GetInstance().colors[colorIdxRight];
				GameConfig.GetInstance().ReloadColors();
				// Save new configuration to file
				GameConfig.GetInstance().Save();
			}
			
			// Top Color
			line= 6;
			// Same cycling, for the top face.
			int colorIdxTop = GameConfig.GetInstance().GetColorIndexByColor(GameConfig.GetInstance().topColorString);
			if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), "Top Color (Blue) : " + GameConfig.GetInstance().topColorString)) {
				colorIdxTop++;
				if(colorIdxTop >= GameConfig.GetInstance().colors.Length) {
					colorIdxTop = 0;
				}
				GameConfig.GetInstance().topColorString = GameConfig.GetInstance().colors[colorIdxTop];
				GameConfig.GetInstance().ReloadColors();
				// Save new configuration to file
				GameConfig.GetInstance().Save();
			}
			
			// Back Color
			line = 7;
			// Same cycling, for the back face.
			int colorIdxBack = GameConfig.GetInstance().GetColorIndexByColor(GameConfig.GetInstance().backColorString);
			if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), "Back Color (Orange) : " + GameConfig.GetInstance().backColorString)) {
				colorIdxBack++;
				if(colorIdxBack >= GameConfig.GetInstance().colors.Length) {
					colorIdxBack = 0;
				}
				GameConfig.GetInstance().backColorString = GameConfig.GetInstance().colors[colorIdxBack];
				GameConfig.GetInstance().ReloadColors();
				// Save new configuration to file
				GameConfig.GetInstance().Save();
			}
			
			// Left Color
			line = 8;
			// Same cycling, for the left face.
			int colorIdxLeft = GameConfig.GetInstance().GetColorIndexByColor(GameConfig.GetInstance().leftColorString);
			if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), "Left Color (Yellow) : " + GameConfig.GetInstance().leftColorString)) {
				colorIdxLeft++;
				if(colorIdxLeft >= GameConfig.GetInstance().colors.Length) {
					colorIdxLeft = 0;
				}
				GameConfig.GetInstance().leftColorString = GameConfig.GetInstance().colors[colorIdxLeft];
				GameConfig.GetInstance().ReloadColors();
				// Save new configuration to file
				GameConfig.GetInstance().Save();
			}
			
			// Bottom color
			line = 9;
			// Same cycling, for the bottom face.
			int colorIdxBottom = GameConfig.GetInstance().GetColorIndexByColor(GameConfig.GetInstance().bottomColorString);
			if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonWidth, configButtonHeight), "Bottom Color (White) : " + GameConfig.GetInstance().bottomColorString)) {
				colorIdxBottom++;
				if(colorIdxBottom >= GameConfig.GetInstance().colors.Length) {
					colorIdxBottom = 0;
				}
				GameConfig.GetInstance().bottomColorString = GameConfig.GetInstance().colors[colorIdxBottom];
				GameConfig.GetInstance().ReloadColors();
				// Save new configuration to file
				GameConfig.GetInstance().Save();
			}
			
			// Back button
			line = 10;
			// The last row splits into Back on the left half and Defaults on the right half, at x
			// = 2*padding + half width.
			if(GUI.Button (new Rect(configWidthPadding, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonHalfWidth, configButtonHeight), ("Back"))) {
				state = State.IN_GAME;
			}
			
			// Reset colors
			if(GUI.Button (new Rect((2*configWidthPadding) + configButtonHalfWidth, configHeightPadding + (line * (configButtonHeight+configHeightPadding)), configButtonHalfWidth, configButtonHeight), ("Defaults"))) {
				// Defaults assigns colors[0] to colors[5] to front, right, top, back, left and
				// bottom in that order, so the colors array needs at least six entries.
				GameConfig.GetInstance().frontColorString = GameConfig.GetInstance().colors[0];
				GameConfig.GetInstance().rightColorString = GameConfig.GetInstance().colors[1];
				GameConfig.GetInstance().topColorString = GameConfig.GetInstance().colors[2];
				GameConfig.GetInstance().backColorString = GameConfig.GetInstance().colors[3];
				GameConfig.GetInstance().leftColorString = GameConfig.GetInstance().colors[4];
				GameConfig.GetInstance().bottomColorString = GameConfig.GetInstance().colors[5];
				GameConfig.GetInstance().ReloadColors();
				// Save new configuration to file
				GameConfig.GetInstance().Save();
			}
			
		}
		else {
			// Any state other than the two known ones falls back to the game screen.
			state = State.IN_GAME;
		}
		// Restores the skin captured at the start of whichever branch ran.
		GUI.skin = defaultSkin;
	}
	
	/// <summary>
	/// The two screens OnGUI can draw.
	/// </summary>
	private enum State {
		IN_GAME = 0,
		CONFIG = 1
	};
}
