    /*
     * A persistent component that measures frame rate, applies a target frame rate and reports the
     * figure to the UI through UIManager events. Each frame it adds an instantaneous rate to a
     * running sum. Once updateInterval seconds have passed, it posts the average under ShowFPS and
     * resets the sum. It also listens to two global events. LoadInteractObjects sets the stored
     * text to "Loading...", and the next report overwrites it. EnterNewScene shows the scene
     * parameter as a main tip unless it contains certain substrings. The static AutoSetQuality
     * picks a quality level from device statistics.
     */
    using UnityEngine;

	public class FramesPerSecond: MonoBehaviour {
        
		const string DemoMark = "Demo";

		private float accum   = 0f;
		private int   frames  = 0;
		/// <summary>
		/// Seconds left until the next report; it counts down from updateInterval.
		/// </summary>
		private float timeleft;
		private string fps = "";

        // Update this many times per second.
        public float updateInterval = 1f;
		public int frameRates = 60;

        // Use this for initialization
        void Start()
        {
            timeleft = updateInterval;
            DontDestroyOnLoad(gameObject);
			// Applied once in Start, so a later change to frameRates has no effect.
			Application.targetFrameRate = frameRates;
			GlobalEvent.Instance.Subscribe (GlobalEventKey.LoadInteractObjects, OnEvent);
			GlobalEvent.Instance.Subscribe (GlobalEventKey.EnterNewScene, OnEvent);
        }

		/// <summary>
		/// Unsubscribing stops the static GlobalEvent from calling into a destroyed component.
		/// </summary>
		void OnDestroy(){
			GlobalEvent.Instance.Unsubscribe (GlobalEventKey.LoadInteractObjects, OnEvent);
			GlobalEvent.Instance.Unsubscribe (GlobalEventKey.EnterNewScene, OnEvent);
		}


		void OnEvent(string eventId, object para){
			if (eventId == GlobalEventKey.LoadInteractObjects) {
				fps = "Loading...";
			} else if (eventId == GlobalEventKey.EnterNewScene) {
				// EnterNewScene must carry a non-null parameter, or ToString throws.
				string str = para.ToString ();
				if (str.Contains ("chongdong") || str.Contains ("yun"))
					return;
				UIManager.UIEventNotify (UIEventType.ShowMainTips, para.ToString());
			}
			
		}

		void Update() {
			timeleft -= Time.deltaTime;
			// Each frame adds timeScale divided by deltaTime, so the rate is scaled by timeScale
			// and paused frames add 0.
			accum += Time.timeScale/Time.deltaTime;
			++frames;
			if (timeleft <= 0.0) {
				// The cast applies to accum before the integer division; for example, accum 3599.7
				// over 60 frames gives 3599 / 60 = 59.
				fps = "" + (int)accum / frames;
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
				UIManager.UIEventNotify (UIEventType.ShowFPS, fps);
			}
		}

		/// <summary>
		/// 根据设备性能自动设置画质
		/// </summary>
		public static void AutoSetQuality()
		{
			// The device-based estimate runs only when IsFirstGame is 0.
			if (SaveDataManager.IsFirstGame == 0)
			{

				// 获取设备性能
				float referenceFrame = 60.0f;
				int pixelFillrate = SystemInfo.graphicsPixelFillrate;
				int shaderLevel = SystemInfo.graphicsShaderLevel;
				int memorySize = SystemInfo.graphicsMemorySize;
				int processorCount = SystemInfo.processorCount;

				// A negative fill rate is treated as unknown and estimated from the other
				// statistics. For example, shader level 30 with 4 cores and 1024 MB gives 3000 × 2
				// × 2 = 12000.
				if (pixelFillrate < 0)
				{
					if (shaderLevel < 10) {
						pixelFillrate = 1000;
					}
					else if (shaderLevel < 20) {
						pixelFillrate = 1300;
					}
					else if (shaderLevel < 30) {
						pixelFillrate = 2000;
					} else {
						pixelFillrate = 3000;
					}

					if (processorCount >= 6) {
						pixelFillrate *= 3;
					}
					else if (processorCount >= 3) {
						pixelFillrate *= 2;
					}

					if (memorySize >= 512) {
						pixelFillrate *= 2;
					}
					else if (memorySize <= 128) {
						pixelFillrate /= 2;
					}
				}

				// 根据物理性能设置画质
				float needPixelFillrate = (Screen.width * Screen.height + 120000) * (referenceFrame / 1000000);

				// The need is (width × height + 120000) × 60 / 1000000; at 1920 × 1080 that is
				// 2193600 × 0.00006 ≈ 131.6.
				float[] QUALITY_LEVEL = new float[] { 15f, 45f, 75f };
				int l = 0;
				// l rises while the fill rate beats the need times the next threshold, ending at
				// 0, 1 or 2. With 12000 against about 131.6, it passes 45 (5922) and 75 (9871),
				// giving 2.
				for (; l < 2 && pixelFillrate > needPixelFillrate * QUALITY_LEVEL[l + 1]; l++)
				{
				}
				if (l <= 0){ // 关掉模糊
					l = 1;
				}
				RuntimeGlobalValue.QALevel = (RuntimeGlobalValue.QualityLevel)l;
			}
			else 
			{
				RuntimeGlobalValue.QALevel = RuntimeGlobalValue.QALevel; //通过代码赋值 使得游戏立即生效
			}

			// This runs in both branches, so shaders are warmed up on every call.
			Shader.WarmupAllShaders();
		}
   }
