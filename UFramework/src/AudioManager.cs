/*
 * Keeps one looping background-music AudioSource and a pool of sound AudioSources, all added as
 * components on this manager's GameObject. Start passes SetUpManager values to Init, which creates
 * the music source and the pool dictionary, so Init must run before any other call. Music plays
 * either on the manager's own source or on an outside AudioSource swapped in for a while;
 * PlayBgMusic() with no arguments switches back to the own source. Sounds are keyed by the
 * instance ID of the emitting GameObject. Clips named by string are loaded asynchronously through
 * AssetBundleManager in coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : Kernel<AudioManager> {
	
	/// <summary>
	/// 当前场景暂时播放的背景音乐 （当该处为空时，播放 m_MyselfBgMusic）
	/// </summary>
	private AudioSource m_BgMusic;
	
	/// <summary>
	/// 游戏自己的背景声音
	/// </summary>
	private AudioSource	m_MyselfBgMusic;

	/// <summary>
	/// 音效（每个obj产生的音效）
	/// </summary>
	private Dictionary<int, AudioSource> mList_Sound;

	/// <summary>
	/// Working volumes. Init and the two setters force a volume to 0 when the matching SetUpManager
	/// switch is not 1, so a disabled channel stays silent whatever value is passed in.
	/// </summary>
	private float BgMusicVulome = 1f;
	private float SoundVulome = 1f;

	private void Start()
	{
		Init(Kernel<SetUpManager>.Instance().MusicValue, Kernel<SetUpManager>.Instance().MusicValue);
	}
	
	/// <summary>
	/// 初始化音效管理器
	/// </summary>
	/// <param name="Bg">背景音乐音量</param>
	/// <param name="Sound">音效音量</param>
	public void Init(float Bg,float Sound)
	{
		if (SetUpManager.Instance().PlayMusic == 1)
			BgMusicVulome = Bg;
		else
			BgMusicVulome = 0;
		if (SetUpManager.Instance().PlayAudio == 1)
			SoundVulome = Sound;
		else
			SoundVulome = 0;
		//监听者
		gameObject.AddComponent<AudioListener>();
		//自己声音的控制
		AudioSource myselfBgMusic = CreatAudioSource(BgMusicVulome, false, true);
		//获得自己的声音音效
		m_MyselfBgMusic = myselfBgMusic;
		//给背景声音一个声音
		m_BgMusic = m_MyselfBgMusic;
		//初始化列表
		mList_Sound = new Dictionary<int, AudioSource>();
	}
	
	/// <summary>背景音乐控制</summary>
	public void PlayBgMusic(){
		// A source other than the own one means PlayBgMusic(AudioSource) installed an outside
		// source. That source is stopped and the own looping source takes over again.
		if (m_BgMusic != m_MyselfBgMusic){
			if(m_BgMusic!=null)
				m_BgMusic.Stop();
			m_BgMusic = m_MyselfBgMusic;
		}
		if(m_BgMusic.clip!=null)
			m_BgMusic.Play();
		else
			MyDebug.LogError("No sound file specified to be played ");
	}
	
	/// <summary>背景音乐控制</summary>
	/// <param name="str">Background music</param>
	public void PlayBgMusic(string str){
		StartCoroutine(LoadClip(str));
	}
	
	/// <summary>背景音乐控制</summary>
	/// <param name="clip">Background music</param>
	public void PlayBgMusic(AudioClip clip){
		// Sets the clip on whichever source is current. If an outside source was swapped in, that
		// source gets the clip, not the manager's own.
		m_BgMusic.clip = clip;
		m_BgMusic.Play();
	}
	
	/// <summary>背景音乐控制</summary>
	/// <param name="soure">Background music</param>
	public void PlayBgMusic(AudioSource soure){
		m_BgMusic.Stop();
		m_BgMusic = soure;
		m_BgMusic.Play();
	}
	
	/// <summary>暂停背景音乐</summary>
	public void PauseBgMusic(){
		if(m_BgMusic!=null)
			m_BgMusic.Pause();
		else
			return;
	}
	
	/// <summary>停止背景音乐</summary>
	public void StopBgMusic(){
		m_BgMusic.Stop();
	}
	
	/// <summary>继续播放背景音乐</summary>
	public void GoonBgMusic(){
		m_BgMusic.Play();
	}
	
	/// <summary>加载进游戏的音效，存进字典中</summary>
	/// <param name="obj">发出音效的物体</param>
	/// <param name="str">音效资源</param>
	public void PlaySound(GameObject obj,string str){
		StartCoroutine(LoadClip(obj,str));
	}

	/// <summary>加载进游戏的音效，存进字典中</summary>
	/// <param name="obj">发出音效的物体</param>
	/// <param name="clip">音效片段</param>
	public void PlaySound(GameObject obj,AudioClip clip){		
		// Each emitter keeps at most one source. A repeat call swaps the clip on the source
		// already mapped to it, cutting off whatever that source was playing.
		if(mList_Sound.ContainsKey(obj.GetInstanceID())){
			mList_Sound[obj.GetInstanceID()].clip = clip;
			mList_Sound[obj.GetInstanceID()].Play();
		}else{
			// An idle source owned by another emitter is moved to this emitter's key instead of
			// adding a new component. This keeps the pool near the peak number of sounds playing
			// at once.
			foreach(int id in mList_Sound.Keys){
				if(!mList_Sound[id].isPlaying){
					mList_Sound.Add(obj.GetInstanceID(), mList_Sound[id]);
					mList_Sound.Remove(id);
					mList_Sound[obj.GetInstanceID()].clip = clip;
					mList_Sound[obj.GetInstanceID()].Play();
					// The return right after Add and Remove is required. The dictionary changed
					// during the foreach, and going on with the enumeration would throw.
					return;
				}
			}
			// A new non-looping source at the current sound volume is added only when every pooled
			// source is busy.
			AudioSource Sound = CreatAudioSource(SoundVulome,false,false);
			Sound.clip = clip;
			Sound.Play();
			mList_Sound.Add(obj.GetInstanceID(), Sound);
		}
	}
	
	/// <summary>暂停音效</summary>
	/// <param name="obj">发出音效的物体</param>
	public void PauseSound(GameObject obj){
		if(mList_Sound.ContainsKey(obj.GetInstanceID()))
			mList_Sound[obj.GetInstanceID()].Pause();
		else
			Debug.LogError("This sound is temporarily not managed");
	}
	
	/// <summary>停止音效</summary>
	/// <param name="obj">发出音效的物体</param>
	public void StopSound(GameObject obj){
		if(mList_Sound.ContainsKey(obj.GetInstanceID()))
			mList_Sound[obj.GetInstanceID()].Stop();
		else
			Debug.LogError("This sound is temporarily not managed");
	}
	
	/// <summary>停止音效</summary>
	public void StopSound(){
		foreach(AudioSource soure in mList_Sound.Values){
			soure.Stop();
		}
	}
	
	/// <summary>继续播放暂停的音效</summary>
	/// <param name="obj">发出音效的物体</param>
	public void GoonSound(GameObject obj){
		if(mList_Sound.ContainsKey(obj.GetInstanceID()))
			mList_Sound[obj.GetInstanceID()].Play();
		else
			Debug.LogError("This sound is temporarily not managed");
	}
	
	/// <summary>继续播放暂停的音效</summary>
	public void GoonSound(){
		foreach(AudioSource soure in mList_Sound.Values){
			soure.Play();
		}
	}
		
	public void SetBgMusicVulome(float valume){
		if (SetUpManager.Instance().PlayMusic == 1)
			BgMusicVulome = valume;
		else
			BgMusicVulome = 0;
		// Only the current music source changes volume, and it may be an outside source installed
		// through PlayBgMusic(AudioSource).
		m_BgMusic.volume = BgMusicVulome;
	}
	
	public void SetSoundVulome(float valume){
		if (SetUpManager.Instance().PlayAudio == 1)
			SoundVulome = valume;
		else
			SoundVulome = 0;
		foreach(AudioSource soure in mList_Sound.Values){
			soure.volume = SoundVulome;
		}
	}

	public IEnumerator LoadClip(string str)
	{
		// When the operation is null the load could not start, and the music is left unchanged.
		// Otherwise the coroutine waits for the load, then plays the clip through
		// PlayBgMusic(AudioClip).
		AssetBundleLoadAssetOperation operation = Kernel<AssetBundleManager>.Instance().LoadAssetAsync(str, typeof(object));
		if (operation == null)
		{
			MyDebug.LogError(string.Format("加载 AudioClip[res = {0}] 失败！",str));
			yield break;
		}
		yield return operation;
		
		PlayBgMusic(operation.GetAsset<AudioClip>());
	}

	public IEnumerator LoadClip(GameObject obj,string str)
	{
		AssetBundleLoadAssetOperation operation = Kernel<AssetBundleManager>.Instance().LoadAssetAsync(str, typeof(object));
		yield return operation;
		if (operation != null)
		{
			// Uses the same pooling path as PlaySound(GameObject, AudioClip), run once the async
			// load has finished. Here yield break takes the place of the early return.
			AudioClip clip = operation.GetAsset<AudioClip>();
			operation = null;
			if(mList_Sound.ContainsKey(obj.GetInstanceID())){
				mList_Sound[obj.GetInstanceID()].clip = clip;
				mList_Sound[obj.GetInstanceID()].Play();
			}else{
				foreach(int id in mList_Sound.Keys){
					if(!mList_Sound[id].isPlaying){
						mList_Sound.Add(obj.GetInstanceID(), mList_Sound[id]);
						mList_Sound.Remove(id);
						mList_Sound[obj.GetInstanceID()].clip = clip;
						mList_Sound[obj.GetInstanceID()].Play();
						yield break;
					}
				}
				AudioSource Sound = CreatAudioSource(SoundVulome,false,false);
				Sound.clip = clip;
				Sound.Play();
				mList_Sound.Add(obj.GetInstanceID(), Sound);
			}
		}
	}

	/// <summary>类似构造函数</summary>
	/// <param name="valume">音频大小</param>
	/// <param name="IsplayOnAwake">是否在被构造时就播放</param>
	/// <param name="Loop">是否循环播放</param>
	/// <returns>The audio source.</returns>
	AudioSource CreatAudioSource(float valume,bool IsplayOnAwake,bool Loop){
		// Each source is one more component on this manager's GameObject. The emitter object
		// serves only as a dictionary key.
		AudioSource soure = gameObject.AddComponent<AudioSource>();
			soure.volume = valume;
			soure.playOnAwake = false;
			soure.loop = Loop;
		return soure;
	}
}
