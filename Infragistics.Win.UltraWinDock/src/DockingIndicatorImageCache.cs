/*
 * Caches indicator bitmaps by DockingIndicatorPortion, keeping active and inactive images in
 * separate dictionaries. Missing images are created through the caller's callback while the lock
 * is held. The first GetImage call subscribes to Application.ApplicationExit. On exit every cached
 * bitmap is disposed and both dictionaries are set to null, after which GetImage returns null.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinDock
{
    #region DockingIndicatorImageCache Class

    
	internal class DockingIndicatorImageCache
	{    
        #region Private Vars

        /// <summary>
        /// Guards both dictionaries and the exit-hook flag across threads.
        /// </summary>
        private object imagesSyncLock = new object();

        // Dictionaries that hold the actual device wrap for the bitmaps.
        //
        private Dictionary<DockingIndicatorPortion, Bitmap> activeImages = new Dictionary<DockingIndicatorPortion, Bitmap>();
        private Dictionary<DockingIndicatorPortion, Bitmap> inactiveImages = new Dictionary<DockingIndicatorPortion, Bitmap>();

        // On Application.ApplicationExit the cache and the bitmaps
        // saved in there are disposed.
        // 
        private bool applicationExitHooked;
        #endregion // Private Vars

        #region Methods


        public Bitmap GetImage(DockingIndicatorPortion portion, bool isActive, CreateImageCallback createImageCallback)
		{
            // Null only after OnApplicationExit has run, so no new images are created once the
            // cache has been torn down.
            if (null == this.activeImages)
                return null;

            lock (this.imagesSyncLock)
            {
                // Subscribes to ApplicationExit just once per cache, however many times GetImage
                // is called.
                if (!this.applicationExitHooked)
                {
                    this.applicationExitHooked = true;
                    System.Windows.Forms.Application.ApplicationExit += new EventHandler(this.OnApplicationExit);
                }

				Dictionary<DockingIndicatorPortion, Bitmap> cache = isActive ? this.activeImages : this.inactiveImages;

                Bitmap image;
                if (!cache.TryGetValue(portion, out image))
				{
					// The callback runs inside the lock. Its result is stored even when it is
					// null, so a null image is cached and the callback is not called again for
					// that portion.
					image = createImageCallback(portion, isActive);
					cache[portion] = image;
				}

                return image;
            }
		}

        private void OnApplicationExit(object sender, EventArgs e)
        {
            // Guards against a second exit notification, after the dictionaries have already been
            // cleared.
            if (null == this.activeImages)
                return;

            lock (this.imagesSyncLock)
            {
                foreach (Bitmap bmp in this.activeImages.Values)
                {
                    if (null != bmp)
                        bmp.Dispose();
                }

                foreach (Bitmap bmp in this.inactiveImages.Values)
                {
                    if (null != bmp)
                        bmp.Dispose();
                }

                // Nulling the dictionaries makes later GetImage calls return null instead of
                // handing out disposed bitmaps.
                this.activeImages = null;
                this.inactiveImages = null;
            }
        }


        #endregion // Methods
	}


    #endregion // DockingIndicatorImageCache Class
}
