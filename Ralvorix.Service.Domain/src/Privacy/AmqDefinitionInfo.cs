/*
 * Carries only an AmqDefinition's id and last update date, the short form listed in
 * WhatToSendRequest.
 */
using Ralvorix.Service.Domain.Enums;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.Privacy
{
	public class AmqDefinitionInfo
	{
        public AmqDefinitionInfo()
        {
        }

        public Guid Id { get; set; }
		public DateTime LastUpdateDate { get; set; }
    }
}
