// Stand-in for the StartApp ad SDK (an ad service, not rebuilt): an ad loads at once and showing
// it prints a line.
namespace StartApp {

	public class StartAppWrapper {

		public interface AdEventListener {
			void onReceiveAd();
			void onFailedToReceiveAd();
		}

		public static void loadAd(AdEventListener listener){
			System.Console.WriteLine("ad loaded");
			listener.onReceiveAd();
		}

		public static void showAd(){
			System.Console.WriteLine("ad shown");
		}
	}
}
