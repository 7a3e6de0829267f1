/*
 * Plays one music track on a shared AudioSource with timed fade-out and fade-in switching, and
 * plays effects on extra AudioSources added to the same object. The singleton is found or created
 * on demand, survives scene loads, and keeps music and effect volumes loaded from and saved to
 * PlayerPrefs. Clips are looked up under Resources Sound/ first and then through RMMgrResources,
 * and effect clips are cached by name. An optional Configure_Sound prefab under Sound/Config/
 * gives a per-sound base volume that is multiplied by the user volume. PlayMusic sets up the fade
 * state that Update then advances frame by frame.
 */
using UnityEngine;
using System.Collections.Generic;

// A simple sound source class that sits on an object and can be used to play sounds
// with effects
public class SoundPlayer : MonoBehaviour {
	// 사운드 셋팅
	const string _defaultDir = "Sound/";			// 사운드 기본경로
	/// <summary>
	/// Config prefabs share the sound's name; for example, "jump" reads Sound/Config/jump.
	/// </summary>
	const string _configDir = "Sound/Config/";	// 사운드 볼륨 조정 파일 경로
	const bool _usePlayerPrefs = true;			//Pref 기억 여부.
	// 백그라운드를 위한 변수
	public string _startingMusic = string.Empty;
	public bool _loopMusic = true;
	/// <summary>
	/// Seconds for each fade phase; PlayMusic overwrites it with its fadeTime argument.
	/// </summary>
	public float _musicFadeTime = 3.0f;

	// 오디오 소스
	AudioSource _musicSource;

	/// <summary>
	/// Cache of effect clips by sound name, filled by the PlaySound overloads; music clips are not
	/// stored here.
	/// </summary>
	private Dictionary<string, AudioClip> _audioClips = new Dictionary<string, AudioClip>();

	/// <summary>
	/// While _fadingMusic is set, Update runs the fade, with _fadeMusicOut choosing the phase.
	/// _fadingMusicToo names the track loaded when fade-out ends, and _initialFadeVolume is the
	/// fade-in target.
	/// </summary>
	bool _fadingMusic;
	bool _fadeMusicOut = true;
	string _fadingMusicToo = string.Empty;
	float _fadeTimer = 0.0f;
	float _initialFadeVolume = 1.0f;
	
	public static AudioSource _envBgm;
	public static AudioSource _outBgm;
	
	static SoundPlayer _instance;
	/// <summary>
	/// Static so the mute state outlives an instance; while set, the string PlaySound overloads
	/// return null before loading anything.
	/// </summary>
	static bool muted;
	
	public static SoundPlayer Instance {
		get {
			if (_instance == null) {		//최초 생성될 때 한번만 실행됨
				// Reuses a scene instance before creating one; Init also runs in Awake when the
				// music source is not yet set.
				_instance = FindObjectOfType(typeof(SoundPlayer)) as SoundPlayer;
				if (_instance == null) {	//그래도 없으면, 만들어 달라
					var go = new GameObject();
					_instance = go.AddComponent(typeof(SoundPlayer)) as SoundPlayer;
					go.name = "SoundPlayer";
				}
				_instance.Init ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Clearing the reference lets the next Instance access find or create a new player.
	/// </summary>
	void OnDestroy(){
		_instance = null;
	}

	/// <summary>
	/// Static volumes shared by all instances, defaulting to 1; Awake overwrites them from
	/// PlayerPrefs.
	/// </summary>
	static float SfxVolume = 1f;
	static float MusicVolume = 1f;
		
	public static float soundVolume {
		get {
			return SfxVolume;
		}
		set {
			// Saved at once, but it only affects sounds started afterwards, because playing
			// sources keep their volume.
			SfxVolume = value;
			PlayerPrefs.SetFloat("rm_set_volume_sfx", SfxVolume);
		}
	}
		
	public static float musicVolume {
		get {
			return MusicVolume;
		}
		set {
			// Goes through Instance so the current music volume changes at once; the saved value
			// is the one SetMusicVolume just stored.
			Instance.SetMusicVolume (value);
			PlayerPrefs.SetFloat("rm_set_volume_bgm", MusicVolume);
		}
	}
		
	/// <summary>
	/// Reading the indexer plays the sound: player["hit"] plays "hit" and yields true when a source
	/// was created.
	/// </summary>
	public bool this[string sound] {
		get {
			return (PlaySound(sound)!=null) ? true : false;
		}
		
	}
		
	public void Awake () {
		// The most recently awakened player becomes Instance.
		_instance = this;
			
		MusicVolume = PlayerPrefs.GetFloat("rm_set_volume_bgm",1);
		SfxVolume = PlayerPrefs.GetFloat("rm_set_volume_sfx",1);
		if (_musicSource == null) Init ();
		DontDestroyOnLoad (this);
		useGUILayout = false;
	}
		
	public void SetMusicVolume( float vol ) {
		MusicVolume = vol;
		if(_musicSource != null) _musicSource.volume = vol;	//현재 곡이 있다면, 그 것 부피도 조정
	}
		
	public static bool mute {
		get {
			return muted;
		}
		set {
			muted = value;
			// Only the music source is muted here; effects are blocked by the muted check in
			// PlaySound.
			Instance.Mute(muted);
		}
	}

	public void Mute(bool m) {
		_musicSource.mute = m;
	}
		
	public void Init () {
		// Reuses an AudioSource already on the object as the music source before adding one.
		_musicSource = gameObject.GetComponent<AudioSource>();
		if(_musicSource == null) {
			_musicSource = gameObject.AddComponent<AudioSource>();
		}

		if(!string.IsNullOrEmpty(_startingMusic)) {
			// _startingMusic is used as a full Resources path, without the Sound/ prefix other
			// music gets.
			AudioClip clip = Resources.Load(_startingMusic) as AudioClip;
			
			if(clip == null) {
				Debug.LogError("Audioclip is null : " + _startingMusic);
			}
			
			_musicSource.clip = clip;
			_musicSource.volume = MusicVolume;
			_musicSource.loop = _loopMusic;
			_musicSource.Play();
		}
	}
	
	public void Update() {
		
		if(_fadingMusic) {
			_fadeTimer += Time.deltaTime;
			if(_fadeMusicOut) {
				// lerp is elapsed time over fade time: with a 3 s fade, after 1.5 s the volume is
				// halfway from _initialFadeVolume to 0, and Mathf.Lerp clamps so overshoot stays
				// at 0.
				float lerp = _fadeTimer / _musicFadeTime;
				_musicSource.volume = Mathf.Lerp(_initialFadeVolume, 0.0f, lerp);
				
				// Once lerp passes 1 the new clip is loaded and started at volume 0, and the timer
				// restarts for the fade-in branch.
				if(lerp > 1.0f) {
					_fadeTimer = 0.0f;
					_fadeMusicOut = false;

					AudioClip clip = Resources.Load(_defaultDir + _fadingMusicToo) as AudioClip;
					if(clip == null) {
						clip = RMMgrResources.Instance.GetSound<AudioClip>(_fadingMusicToo, _fadingMusicToo);
					}
					if(clip == null) {
						Debug.LogError("Audioclip is null : " + _fadingMusicToo);
					}
					
					_musicSource.Stop();
					_musicSource.clip = clip;
					_musicSource.volume = 0.0f;
					_musicSource.Play();
				}
			}
			else {
				float lerp = _fadeTimer / _musicFadeTime;
				_musicSource.volume = Mathf.Lerp(0.0f, _initialFadeVolume, lerp);
				
				// Lerp clamps at 1, so the fade ends exactly at _initialFadeVolume.
				if(lerp > 1.0f) {
					_fadingMusic = false;	// 페이드인 종료
				}
			}
		}
	}
	
	/// <summary>
	/// With fadeout false the clip is swapped at once and faded in from 0. With fadeout true the
	/// current clip fades out first and Update loads source at the switch. In that path loop is
	/// applied to the outgoing source straight away.
	/// </summary>
	public void PlayMusic(string source, bool loop, bool fadeout, bool fadin, float fadeTime = 3.0f) {
		if(!fadeout) {
			AudioClip clip = Resources.Load(_defaultDir + source) as AudioClip;		//볼륨 설정 파일먼저 읽고		
			if (clip == null) {
				clip = RMMgrResources.Instance.GetSound<AudioClip>(source, source);
				if(clip == null){
					Debug.LogError("Audioclip is null : " + source);
				}
			}

			_musicSource.Stop();
			_musicSource.clip = clip;			

			string configDir = _configDir+source;
			GameObject goConfig = Resources.Load(configDir) as GameObject;
			if(goConfig == null) {
				goConfig = RMMgrResources.Instance.GetSound<GameObject>("Config/"+source,source);
				if(goConfig == null) {
					Debug.LogWarning("** check sound configure file : Sound/Config/" + source);
				}	
			}
			
			Configure_Sound snd = (goConfig!=null) ? goConfig.GetComponent<Configure_Sound>() : null;
			if(snd != null) {
				// For example, a config volume of 0.8 and a music volume of 0.5 give a fade-in
				// target of 0.4.
				_initialFadeVolume = snd.Volume * MusicVolume;		//MusicVolume 는 매뉴셋팅 가능 하므로 이 값 적용
			}
			else {
				// Without a config the target is the source's current volume, read before the next
				// line zeroes it.
				_initialFadeVolume = _musicSource.volume;
			}
			_musicSource.volume = 0.0f;

			_musicSource.loop = loop;
			_musicSource.Play();
		}
		else {
			_musicSource.loop = loop;		//새 곡 루프셋킹

			//새로운 볼륨 값 체크
			string configDir = _configDir+source;

			GameObject goConfig = Resources.Load(configDir) as GameObject;
			if(goConfig == null) {
				Debug.LogWarning("** check sound configure file : Sound/Config/" + source);
			}
			
			Configure_Sound snd = (goConfig!=null) ? goConfig.GetComponent<Configure_Sound>() : null;
			if(snd != null) {
				// Like the direct path, this target is scaled by MusicVolume; it is looked
				// up only in Resources.
				_initialFadeVolume = snd.Volume * MusicVolume;
			}
			else {
				// Without a config the target is the outgoing track's volume, read before the fade
				// lowers it.
				_initialFadeVolume = _musicSource.volume;
			}

			// Stored without the Sound/ prefix; the fade-out reload in Update adds the
			// prefix.
			_fadingMusicToo = source;
		}
		
		// Shared by both paths; _musicFadeTime sets the length of the fade-out and of the fade-in.
		_fadeTimer = 0.0f;
		_fadingMusic = true;
		// fadeout false skips fade-out and goes straight to fade-in toward _initialFadeVolume.
		_fadeMusicOut = fadeout;
		_musicFadeTime = fadeTime;
	}
	
	/// <summary>
	/// Static shortcuts that go through Instance, creating the player if needed; the non-3D forms
	/// play at the origin.
	/// </summary>
	public static AudioSource Play(string sound) {
		return Instance.PlaySound(sound);
	}
	
	public static AudioSource Play(string sound, float vol) {
		return Instance.PlaySound(sound, vol, Vector3.zero);
	}

	public static AudioSource Play3D(string sound, float vol, Vector3 pos) {
		return Instance.PlaySound(sound, vol, pos);
	}
		
	public static void Stop() {
		Instance.StopSound ();
	}

	public AudioSource PlaySound(string sound) {
			// Volume 1 at the origin, so the result is SfxVolume unless a config overrides it.
			return PlaySound (sound, 1,Vector3.zero);
	}

	public AudioSource PlaySound(int sound, float volume, Vector3 pos, float delayed = 0) {
		// Numeric ids map to sound names through the client metadata table; an unknown id logs and
		// returns null.
		if(ClientMetaData.Instance.MTB_LOCAL_SOUND_DIC.ContainsKey(sound)) {
			string _str = ClientMetaData.Instance.MTB_LOCAL_SOUND_DIC[sound].sound_value;
			return PlaySound(_str, volume, pos, delayed);
		}
		else {
			Debug.LogError("* no sound id : " + sound);
		}

		return null;
	}

	public AudioSource PlaySound(string sound, float volume, Vector3 pos, float delayed = 0) {
		if (muted) return null;
			
		if(string.IsNullOrEmpty(sound)) return null;
		AudioClip clip = null;
		
		//일단 오디오 찾고 없으면 로드시킴
		if(_audioClips.ContainsKey(sound)) {
			clip = _audioClips[sound];
		}
		else if(clip == null){
			clip = Resources.Load(_defaultDir + sound) as AudioClip;
			if(clip == null) {
				clip = RMMgrResources.Instance.GetSound<AudioClip>(sound,sound);
				if(clip == null) {
					Debug.LogError("Audioclip is null : " + sound);
					return null;
				}
			}
			
			_audioClips.Add(sound,clip);
		}
		
		// Each successful call adds a new AudioSource component, so overlapping effects each get
		// their own source.
		AudioSource source = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		source.clip = clip;

		string configDir = _configDir+sound;
		// The config lookup is not cached and runs on every play.
		GameObject goConfig = Resources.Load(configDir) as GameObject;
		if(goConfig == null) {
			goConfig = RMMgrResources.Instance.GetSound<GameObject>("Config/"+sound,sound);
		}

		Configure_Sound snd = (goConfig!=null) ? goConfig.GetComponent<Configure_Sound>() : null;
		if(snd != null) {
			// A config volume replaces the volume argument: config 0.6 with SfxVolume 0.5 gives
			// 0.3 whatever value was passed.
			source.volume = snd.Volume * SfxVolume;					//change volume
		}
		else {
			source.volume = volume * SfxVolume;								//set volume
		}
		
		source.loop = false;
		source.rolloffMode = AudioRolloffMode.Linear;
		// source.transform is this object's transform, so this moves the SoundPlayer and all its
		// sources to pos.
		source.transform.position = pos;
		if (delayed > 0) {
			source.PlayDelayed (delayed);	//delay
		} else {
			source.PlayOneShot (clip);
		}
		
		// The added component is removed after the clip's length in seconds.
		Destroy (source, source.clip.length);
		
		return source;
	}


	/// <summary>
	/// For sounds the caller manages: this overload can loop, uses Play, is not scheduled for
	/// removal, and reports the config's base volume through configVol (1 without a config);
	/// release the source with StopSound(AudioSource).
	/// </summary>
	public AudioSource PlaySound(string sound, bool loop, float volume, Vector3 pos, out float configVol, float delayed = 0) {
		// Set first because an out parameter must be assigned before the early returns.
		configVol = 1.0f;

		if (muted) return null;
		
		if(string.IsNullOrEmpty(sound)) return null;

		AudioClip clip = null;
		
		//일단 오디오 찾고 없으면 로드시킴
		if(_audioClips.ContainsKey(sound)) {
			clip = _audioClips[sound];
		}
		else if(clip == null){
			clip = Resources.Load(_defaultDir + sound) as AudioClip;
			if(clip == null) {
				clip = RMMgrResources.Instance.GetSound<AudioClip>(sound,sound);
				if(clip == null) {
					Debug.LogError("Audioclip is null : " + sound);
					return null;
				}
			}
			
			_audioClips.Add(sound,clip);
		}
		
		AudioSource source = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		source.clip = clip;

		string configDir = _configDir+sound;
		GameObject goConfig = Resources.Load(configDir) as GameObject;
		if(goConfig == null) {
			goConfig = RMMgrResources.Instance.GetSound<GameObject>("Config/"+sound,sound);
			if(goConfig == null) {
				Debug.LogWarning("** check sound configure file : Sound/Config/" + sound);
			}

		}

		Configure_Sound snd = (goConfig!=null) ? goConfig.GetComponent<Configure_Sound>() : null;
		if(snd != null) {
			configVol = snd.Volume;
			source.volume = snd.Volume * SfxVolume;					//change volume
		}
		else {
			source.volume = volume * SfxVolume;								//set volume
		}

		source.loop = loop;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.transform.position = pos;
		if (delayed > 0) {
			source.PlayDelayed (delayed);	//delay
		} else {
			source.Play();
		}
		
		return source;
	}
		
	public void StopSound () {
		// Stops only the AudioSource that GetComponent returns, not every effect source on the
		// object.
		AudioSource source = (AudioSource) gameObject.GetComponent(typeof(AudioSource));
		if (source != null) {
			source.Stop ();
		}
	}
		
	/// <summary>
	/// Stops and removes a source returned by PlaySound, such as a looping one from the configVol
	/// overload.
	/// </summary>
	public void StopSound (AudioSource audio) {
		if (audio != null) {
			audio.Stop ();
			Destroy (audio);
		}
	}
		
	/// <summary>
	/// Pauses or resumes the music together with the static _envBgm, which must already be
	/// assigned.
	/// </summary>
	public void ADSoundControll(bool isPause)
	{
		if(isPause)
		{
			_musicSource.Pause();
			_envBgm.Pause();
		}
		else
		{
			_musicSource.UnPause();
			_envBgm.UnPause();
		}
	}

	void OnApplicationQuit()
	{			
		// Clears the static reference on quit, as OnDestroy does.
		_instance = null;
	}
}
