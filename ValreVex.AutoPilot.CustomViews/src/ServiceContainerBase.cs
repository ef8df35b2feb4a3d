/*
 * Lets subclasses act as a service container by wrapping a ServiceContainer; each interface member
 * is implemented explicitly and forwards to it. The inner container takes the given provider as
 * its parent, so GetService falls back to that provider for types not registered here. Subclasses
 * add their services by overriding InitServices.
 */
using System;
using System.ComponentModel.Design;
namespace ValreVex.AutoPilot.CustomViews
{
	public abstract class ServiceContainerBase :
		IServiceContainer, IServiceProvider, IDisposable
	{
		ServiceContainer m_serviceContainer;

		protected ServiceContainerBase(IServiceProvider serviceProvider)
		{
			m_serviceContainer = new ServiceContainer(serviceProvider);
			// InitServices runs inside this base constructor, before any derived constructor body,
			// so an override must not rely on fields that a derived constructor sets.
			InitServices(m_serviceContainer);
		}

		protected virtual void InitServices(IServiceContainer serviceContainer)
		{
		}

		void IServiceContainer.RemoveService(Type serviceType, bool promote)
		{
			m_serviceContainer.RemoveService(serviceType, promote);
		}

		void IServiceContainer.RemoveService(Type serviceType)
		{
			m_serviceContainer.RemoveService(serviceType);
		}

		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
		{
			m_serviceContainer.AddService(serviceType, callback, promote);
		}

		void IServiceContainer.AddService(Type serviceType, ServiceCreatorCallback callback)
		{
			m_serviceContainer.AddService(serviceType, callback);
		}

		void IServiceContainer.AddService(Type serviceType, object serviceInstance, bool promote)
		{
			m_serviceContainer.AddService(serviceType, serviceInstance, promote);
		}

		void IServiceContainer.AddService(Type serviceType, object serviceInstance)
		{
			m_serviceContainer.AddService(serviceType, serviceInstance);
		}

		object IServiceProvider.GetService(Type serviceType)
		{
			return m_serviceContainer.GetService(serviceType);
		}

		public void Dispose()
		{
			// Disposing the inner container also disposes any service instances it holds that
			// implement IDisposable.
			m_serviceContainer.Dispose();
		}
	}
}
