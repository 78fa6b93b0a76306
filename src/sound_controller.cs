/*
 * Keeps every music and sound-effect AudioSource in static fields so any script can call the
 * static methods; Start must run first to find the sources by scene object name and begin the menu
 * song. Music has one current song at volume vol. changeSong starts another as next at volume 0
 * and sets changing, after which Update calls songFade each frame to shift volume from current to
 * next until next takes over. playSound plays effects by name, each at a fixed fraction of vol_sfx
 * read at play time.
 */
using UnityEngine;

public class sound_controller : MonoBehaviour {
	public static bool game_done;
	static AudioSource space;
	static AudioSource dub;
	static AudioSource menu;
	static AudioSource calm;
	static AudioSource desert;
	static AudioSource ice;
	static AudioSource credits;
	static AudioSource warp;
	static AudioSource warpexit;
	static AudioSource warpenter;
	static AudioSource die;
	public static AudioSource jetpack;
	static AudioSource footstep;
	static AudioSource die2;
	static AudioSource jump;
	static AudioSource planetgrow;
	static AudioSource planetfade;
	public static AudioSource asteroidhit;
	static AudioSource current;
	static AudioSource next;
	static string current_song;
	static string next_song;
	public static float vol;
	public static float vol_sfx;
	static bool changing;
	/// <summary>
	/// Full music and effect volumes; the mute methods toggle between these and 0.
	/// </summary>
	static float max_vol = .3f;
	static float max_vol_sfx = .5f;
	/// <summary>
	/// Volume moved from the current song to the next one each frame during a crossfade; changeSong
	/// resets it.
	/// </summary>
	static float vol_acc = 0.005f;
	static float vol_acc_default = 0.01f;
	// Use this for initialization
	void Start (){
		vol = max_vol;
		vol_sfx = max_vol_sfx;
		space = GameObject.Find ("space").GetComponent<AudioSource>();
		dub = GameObject.Find ("dub song").GetComponent<AudioSource>();
		menu = GameObject.Find ("menu song").GetComponent<AudioSource>();
		calm = GameObject.Find ("calm run song").GetComponent<AudioSource>();
		desert = GameObject.Find ("desert").GetComponent<AudioSource>();
		ice = GameObject.Find ("ice").GetComponent<AudioSource>();
		credits = GameObject.Find ("credits").GetComponent<AudioSource>();
		warp = GameObject.Find ("warpsound").GetComponent<AudioSource>();
		warpexit = GameObject.Find ("warpexit").GetComponent<AudioSource>();
		warpenter = GameObject.Find ("warpenter").GetComponent<AudioSource>();
		die = GameObject.Find ("diesound").GetComponent<AudioSource>();
		die2 = GameObject.Find ("deathsound").GetComponent<AudioSource>();
		jump = GameObject.Find ("jump").GetComponent<AudioSource>();
		footstep = GameObject.Find ("footstep").GetComponent<AudioSource>();
		jetpack = GameObject.Find ("jetpackloop").GetComponent<AudioSource>();
		planetgrow = GameObject.Find ("planetgrow").GetComponent<AudioSource>();
		planetfade = GameObject.Find ("planetfade").GetComponent<AudioSource>();
		asteroidhit = GameObject.Find ("asteroihit").GetComponent<AudioSource>();
		
		//set volumes
		warp.volume = vol_sfx;
		warpexit.volume = vol_sfx;
		warpenter.volume = vol_sfx;
		die.volume = vol_sfx;
		die2.volume = vol_sfx;
		jump.volume = vol_sfx;
		planetgrow.volume = vol_sfx;
		planetfade.volume = vol_sfx;
		footstep.volume = vol_sfx;
		asteroidhit.volume = vol_sfx;
		
		// The jetpack loop plays from the start at volume 0, so the player scripts only ever
		// change its volume.
		jetpack.volume = 0;
		jetpack.pitch = 3;
		jetpack.Play();
		
		space.volume = 0;
		dub.volume = 0;
		menu.volume = 0;
		calm.volume = 0;
		desert.volume = 0;
		ice.volume = 0;
		credits.volume = 0;
		current = menu;
		current.Play();
		current.volume = vol;
		current_song = "menu";
	}
	
	public static void changeSong(string nex, float speed){
		// The song already playing needs no fade; as next it would only fade against itself.
		if(nex == current_song){
			return;
		}
		// A speed of exactly 2 selects the default step of 0.01 instead of being used as the step.
		if(speed != 2){
			vol_acc = speed;
		} else {
			vol_acc = vol_acc_default;
		}
		next_song = nex;
		changing = true;
		AudioSource last = next;
		if(next_song == "dub"){
			next = dub;
			next.volume = 0;
			next.Play ();
		} else if(next_song == "space"){
			next = space;
			next.volume = 0;
			next.Play ();
		} else if(next_song == "menu"){
			next = menu;
			next.volume = 0;
			next.Play ();
		} else if(next_song == "calm"){
			next = calm;
			next.volume = 0;
			next.Play ();
		} else if(next_song == "desert"){
			next = desert;
			next.volume = 0;
			next.Play ();
		} else if(next_song == "ice"){
			next = ice;
			next.volume = 0;
			next.Play ();
		} else if(next_song == "credits"){
			next = credits;
			next.volume = 0;
			next.Play ();
		}
		// A song that an earlier crossfade was bringing in stops once another takes its place.
		if(last != null && last != next){
			last.Stop ();
		}
	}
	void Update(){
		if(changing){
			songFade();
		}
	}

	public static void startSong(string song){
		changing = false;
		current_song = song;
		if(song == "dub"){
			current = dub;
			current.volume = vol;
			current.Play ();
		} else if(song == "space"){
			current = space;
			current.volume = vol;
			current.Play ();
		} else if(song == "menu"){
			current = menu;
			current.volume = vol;
			current.Play ();
		} else if(song == "calm"){
			current = calm;
			current.volume = vol;
			current.Play ();
		} else if(song == "desert"){
			current = desert;
			current.volume = vol;
			current.Play ();
		} else if(song == "ice"){
			current = ice;
			current.volume = vol;
			current.Play ();
		} else if(song == "credits"){
			current = credits;
			current.volume = 0;
			current.Play ();
		}
	}
	static void songFade(){
		// current is set again from current_song on each call, so it matches the name that
		// startSong or a finished fade last stored.
		if(current_song == "dub"){
			current = dub;
		} else if(current_song == "space"){
			current = space;
		} else if(current_song == "menu"){
			current = menu;
		} else if(current_song == "calm"){
			current = calm;
		} else if(current_song == "desert"){
			current = desert;
		} else if(current_song == "ice"){
			current = ice;
		} else if(current_song == "credits"){
			current = credits;
		}
		
		
		if(next != null && current != null){
			// The gradual fade runs only at full music volume. With vol 0.3 and a step of 0.01,
			// the swap comes after about 30 frames, once next is within one step of vol. When
			// music is muted, the else branch swaps at once.
			if(vol == max_vol){
				if(next.volume + vol_acc < vol){
					current.volume -= vol_acc;
					next.volume += vol_acc;
				} else {
					// Finishing the fade stops the old song and sets the new one straight to vol.
					current_song = next_song;
					current.Stop ();
					current = next;
					current.volume = vol;
					next = null;
					changing = false;
				}
			} else {
				current_song = next_song;
				current.Stop ();
				current = next;
				current.volume = vol;
				next = null;
				changing = false;
			}	
		}
	}
	
	/// <summary>
	/// Names not listed here play nothing.
	/// </summary>
	public static void playSound(string sfx){
		if(sfx == "jump"){
			jump.volume = vol_sfx / 2;
			jump.Play ();
		} else if(sfx == "warp"){
			warp.volume = vol_sfx / 2;
			warp.Play ();
		} else if(sfx == "warpexit"){
			warpexit.volume = vol_sfx / 2;
			warpexit.Play ();
		} else if(sfx == "warpenter"){
			warpenter.volume = vol_sfx / 2;
			warpenter.Play ();
		} else if(sfx == "die"){
			die.volume = vol_sfx;
			die.Play ();
		} else if(sfx == "die2"){
			die2.volume = vol_sfx;
			die2.Play ();
		} else if(sfx == "footstep"){
			// footstep and landing share one source and differ only in volume and pitch.
			footstep.volume = vol_sfx / 3;
			footstep.pitch = 3;
			footstep.Play ();
		} else if(sfx == "landing"){
			footstep.volume = vol_sfx / 2;
			footstep.pitch = 2;
			footstep.Play ();
		} else if(sfx == "asteroid"){
			asteroidhit.volume = vol_sfx;
			asteroidhit.Play ();
		} else if(sfx == "planetgrow"){
			planetgrow.volume = vol_sfx;
			planetgrow.Play ();
		} else if(sfx == "planetfade"){
			planetfade.volume = vol_sfx;
			planetfade.Play ();
		}
	}
	static void changeMusicVolume(){
		current.volume = vol;
	}
	/// <summary>
	/// Toggles music between full volume and 0 and applies it at once to the current song; a song
	/// fading in as next reaches vol only when the swap sets it.
	/// </summary>
	public static void muteMusic(){
		if(vol != max_vol){
			vol = max_vol;
			changeMusicVolume();
		} else {
			vol = 0;
			changeMusicVolume();
		}
	}
	/// <summary>
	/// Only the stored level changes; sources pick it up when playSound or the jetpack code next
	/// sets their volume.
	/// </summary>
	public static void muteSfx(){
		if(vol_sfx != max_vol_sfx){
			vol_sfx = max_vol_sfx;
		} else {
			vol_sfx = 0;
		}
	}
}
